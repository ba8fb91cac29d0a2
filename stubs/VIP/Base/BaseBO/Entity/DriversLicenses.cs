// Stand-in for the ERP framework (VIP.Base.BaseBO.Entity): an entity's driver's licence, written from its callers.
using System;
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Entity
{
    public class DriversLicenses : VIPBusinessBase<DriversLicenses>
    {
        public int DriversLicensesID { get => Get<int>(); set => Set(value); }
        public int GenEntityID { get => Get<int>(); set => Set(value); }
        public DateTime? IssueDate { get => Get<DateTime?>(); set => Set(value); }
        public DateTime? ExpiryDate { get => Get<DateTime?>(); set => Set(value); }
        public string LicenseNumber { get => Get<string>(); set => Set(value); }
        public int? LicenseCategoriesTypeID { get => Get<int?>(); set => Set(value); }
        public int? LicenseRestrictionsTypeID { get => Get<int?>(); set => Set(value); }
        public string CountryCode { get => Get<string>(); set => Set(value); }
    }
}
