// Stand-in for the ERP framework (VIP.Base.BaseBO.Performance): the cached lookup lists (each call returns a fresh list of the stored rows), written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Performance
{
    public static class StaticCSLAObjects
    {
        public static VIP.Base.BaseBO.Performance.BehaviouralIndicatorDetailList BehaviouralIndicatorDetailParameters => VIP.Base.BaseBO.Performance.BehaviouralIndicatorDetailList.FetchAll();
        public static VIP.Base.BaseBO.Performance.EvidenceDetailList EvidenceDetailParameters => VIP.Base.BaseBO.Performance.EvidenceDetailList.FetchAll();
        public static VIP.Base.BaseBO.Performance.MeasurementDetailList MeasurementDetailParameters => VIP.Base.BaseBO.Performance.MeasurementDetailList.FetchAll();
        public static VIP.Base.BaseBO.Performance.StrategicObjectiveDetailList StrategicObjectiveDetailParameters => VIP.Base.BaseBO.Performance.StrategicObjectiveDetailList.FetchAll();
        public static VIP.Base.BaseBO.Performance.TargetDetailList TargetDetailParameters => VIP.Base.BaseBO.Performance.TargetDetailList.FetchAll();
    }
}
