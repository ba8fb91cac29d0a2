// Stand-in for the ERP framework (VIP.Base.BaseBO.Job): the HREntityEquityInformation business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Job
{
    public class HREntityEquityInformation : VIPBusinessBase<HREntityEquityInformation>
    {
        public int HREntityEquityInformationID { get => Get<int>(); set => Set(value); }
        public int? HREntityID { get => Get<int?>(); set => Set(value); }
        public int? OccupationalCategoryTypeID { get => Get<int?>(); set => Set(value); }
        public int? OccupationalLevelTypeID { get => Get<int?>(); set => Set(value); }
        public int? WorkplaceID { get => Get<int?>(); set => Set(value); }
        public int? ProvinceTypeID { get => Get<int?>(); set => Set(value); }
        public int? EquityJobFunctionTypeID { get => Get<int?>(); set => Set(value); }
        public int? EquityTypeOfEmploymentTypeID { get => Get<int?>(); set => Set(value); }
        public string Gender { get => Get<string>(); set => Set(value); }
        public string RacialGroup { get => Get<string>(); set => Set(value); }
        public bool DesignatedEmployee { get => Get<bool>(); set => Set(value); }
        public bool Disabled { get => Get<bool>(); set => Set(value); }
        public int? DisabilityTypeID { get => Get<int?>(); set => Set(value); }
        public static readonly VIPPropertyInfo<int> HREntityIDProperty = new VIPPropertyInfo<int>("HREntityID");
        public static System.Threading.Tasks.Task<HREntityEquityInformation> GetItemByKeyAsync(int key) => FetchAsync(key);
    }
}
