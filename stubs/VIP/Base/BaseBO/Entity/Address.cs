// Stand-in for the ERP framework (VIP.Base.BaseBO.Entity): an entity's address, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Entity
{
    /// <summary>
    /// Address row tied to an entity through GenEntityID; each property is a plain Get and Set over
    /// the base class's stored values, with no rule here linking the Use flags,
    /// CorrespondenceAddress or CareOf to the fields they describe.
    /// </summary>
    public class Address : VIPBusinessBase<Address>
    {
        public int AddressID { get => Get<int>(); set => Set(value); }
        public int GenEntityID { get => Get<int>(); set => Set(value); }
        public bool? UseWork { get => Get<bool?>(); set => Set(value); }
        public bool? UsePhysical { get => Get<bool?>(); set => Set(value); }
        public bool? UsePostal { get => Get<bool?>(); set => Set(value); }
        public int? AddressServiceTypeID { get => Get<int?>(); set => Set(value); }
        public bool? CorrespondenceAddress { get => Get<bool?>(); set => Set(value); }
        public string UnitPostalNumber { get => Get<string>(); set => Set(value); }
        public string Complex { get => Get<string>(); set => Set(value); }
        public string LevelFloor { get => Get<string>(); set => Set(value); }
        public string Block { get => Get<string>(); set => Set(value); }
        public string StreetNumber { get => Get<string>(); set => Set(value); }
        public string StreetFarmName { get => Get<string>(); set => Set(value); }
        public string SuburbDistrict { get => Get<string>(); set => Set(value); }
        public int? DistrictID { get => Get<int?>(); set => Set(value); }
        public string CityTown { get => Get<string>(); set => Set(value); }
        public string Province { get => Get<string>(); set => Set(value); }
        public string PostalCode { get => Get<string>(); set => Set(value); }
        public string PostalAgency { get => Get<string>(); set => Set(value); }
        public string PostOffice { get => Get<string>(); set => Set(value); }
        public string PostalAddressNumber { get => Get<string>(); set => Set(value); }
        public string OtherServiceType { get => Get<string>(); set => Set(value); }
        public bool? CareOf { get => Get<bool?>(); set => Set(value); }
        public string CareOfName { get => Get<string>(); set => Set(value); }
        public string CountryCode { get => Get<string>(); set => Set(value); }
    }
}
