// Stand-in for the ERP framework (VIP.Base.BaseBO.Job): the HREntitySkillsInformation business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Job
{
    public class HREntitySkillsInformation : VIPBusinessBase<HREntitySkillsInformation>
    {
        public int HREntitySkillsInformationID { get => Get<int>(); set => Set(value); }
        public int? HREntityID { get => Get<int?>(); set => Set(value); }
        public int? OccupationalCategoryTypeID { get => Get<int?>(); set => Set(value); }
        public int? OccupationalLevelTypeID { get => Get<int?>(); set => Set(value); }
        public int? WorkplaceID { get => Get<int?>(); set => Set(value); }
        public int? ProvinceTypeID { get => Get<int?>(); set => Set(value); }
        public int? OFOCategoryTypeID { get => Get<int?>(); set => Set(value); }
        public int? ScarceSkillTypeID { get => Get<int?>(); set => Set(value); }
        public int? OFOCodeID { get => Get<int?>(); set => Set(value); }
        public int? SkillsTypeOfEmploymentTypeID { get => Get<int?>(); set => Set(value); }
    }
}
