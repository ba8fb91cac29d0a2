// Stand-in for the ERP framework (VIP.Base.BaseBO.Entity): the race group lookup, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Entity
{
    public class RaceGroup : VIPBusinessBase<RaceGroup>
    {
        public static readonly VIPPropertyInfo<string> CodeProperty = new VIPPropertyInfo<string>("Code");
        public string Code { get => Get<string>(); set => Set(value); }
        public static RaceGroup GetRaceGroup(int id) => Fetch(id);
    }
}
