// Stand-in for the ERP framework (VIP.Base.BaseBO.Entity): the general entity (the person or company behind an
// employee) with its addresses, contacts, bank details and driver's licences, written from its callers.
using System;
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Entity
{
    public class GenEntity : VIPBusinessBase<GenEntity>
    {
        public static readonly VIPPropertyInfo<int?> LanguageTypeIDProperty = new VIPPropertyInfo<int?>("LanguageTypeID", "Language");
        public static readonly VIPPropertyInfo<string> NationalityCountryCodeProperty = new VIPPropertyInfo<string>("NationalityCountryCode", "Nationality");

        public int GenEntityID { get => Get<int>(); set => Set(value); }
        public string EntityCode { get => Get<string>(); set => Set(value); }
        public string CompanyName { get => Get<string>(); set => Set(value); }
        public string TaxNo { get => Get<string>(); set => Set(value); }
        public string TaxOffice { get => Get<string>(); set => Set(value); }
        public DateTime? TaxRegistrationDate { get => Get<DateTime?>(); set => Set(value); }
        public int? TitleTypeID { get => Get<int?>(); set => Set(value); }
        public string Initials { get => Get<string>(); set => Set(value); }
        public string FirstName { get => Get<string>(); set => Set(value); }
        public string SecondName { get => Get<string>(); set => Set(value); }
        public string OtherNames { get => Get<string>(); set => Set(value); }
        public string KnownAsName { get => Get<string>(); set => Set(value); }
        public string LastName { get => Get<string>(); set => Set(value); }
        public string MaidenName { get => Get<string>(); set => Set(value); }
        public string ArabicFullName { get => Get<string>(); set => Set(value); }
        public int? MaritalStatusTypeID { get => Get<int?>(); set => Set(value); }
        public int? IdentityTypeID { get => Get<int?>(); set => Set(value); }
        public string IDNumber { get => Get<string>(); set => Set(value); }
        public DateTime? BirthDate { get => Get<DateTime?>(); set => Set(value); }
        public string BirthCertificateNumber { get => Get<string>(); set => Set(value); }
        public string CityOfBirth { get => Get<string>(); set => Set(value); }
        public string Gender { get => Get<string>(); set => Set(value); }
        public int? LanguageTypeID { get => Get<int?>(); set => Set(value); }
        public string NationalityCountryCode { get => Get<string>(); set => Set(value); }
        public string CountryOfBirth { get => Get<string>(); set => Set(value); }
        public string PassportNo { get => Get<string>(); set => Set(value); }
        public string PassportCountryCode { get => Get<string>(); set => Set(value); }
        public bool? Disabled { get => Get<bool?>(); set => Set(value); }
        public int? DisabilityTypeID { get => Get<int?>(); set => Set(value); }
        public int? EthnicTypeID { get => Get<int?>(); set => Set(value); }
        public string RacialGroup { get => Get<string>(); set => Set(value); }
        public int? RaceGroupID { get => Get<int?>(); set => Set(value); }
        public int? ReligionID { get => Get<int?>(); set => Set(value); }
        public string BloodGroup { get => Get<string>(); set => Set(value); }
        public string HomeNumber { get => Get<string>(); set => Set(value); }
        public string WorkNumber { get => Get<string>(); set => Set(value); }
        public string FaxNumber { get => Get<string>(); set => Set(value); }
        public string CellNumber { get => Get<string>(); set => Set(value); }
        public string EmailAddress { get => Get<string>(); set => Set(value); }

        public AddressList AddressItems => Children<AddressList>("GenEntityID");
        public ContactList ContactItems => Children<ContactList>("GenEntityID");
        public BankDetailList BankDetailItems => Children<BankDetailList>("GenEntityID");
        public DriversLicensesList DriversLicensesItems => Children<DriversLicensesList>("GenEntityID");

        public static GenEntity GetGenEntity(int id) => Fetch(id);
    }
}
