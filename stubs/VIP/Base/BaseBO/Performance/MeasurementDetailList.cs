// Stand-in for the ERP framework (VIP.Base.BaseBO.Performance): the list of MeasurementDetail, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Performance
{
    public class MeasurementDetailList : VIPBusinessListBase<MeasurementDetailList, MeasurementDetail>
    {
    }
}
