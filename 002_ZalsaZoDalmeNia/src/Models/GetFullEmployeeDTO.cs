/*
 * Flat employee record joining employment terms, entity identity and personal details, pay and tax
 * settings, statutory fund fields and nested lists, with lookups carried only as codes. Address,
 * Contact and BankAccount here are code-only copies of EntityAddressModel, EntityContactModel and
 * EntityBankDetailModel. Each property they have exists in the matching model with the same name
 * and type, so Mapper.Copy fills them fully from those models. The constructor gives all six lists
 * empty instances.
 */
using System;
using System.Collections.Generic;
using ZalsaZo.DalmeNia.Models.Custom;

namespace ZalsaZo.DalmeNia.Models
{
    /// <summary>
    /// Value-type fields are nullable, so an unset date, amount or flag stays null, and Mapper.Copy
    /// passes it over when skipNull is true.
    /// </summary>
    public class GetFullEmployeeDTO
    {
        /// <summary>
        /// The employment fields come first, and none of them exists on EntityModel, so copying
        /// from an EntityModel leaves them as they were.
        /// </summary>
        public string EmployeeCode { get; set; }
        public string CompanyCode { get; set; }
        public DateTime? DateEngaged { get; set; }
        public string TaxBranchCode { get; set; }
        public string UIFStatusCode { get; set; }
        public DateTime? UIFStartDate { get; set; }
        public string JobTitleTypeCode { get; set; }
        public string JobGradeCode { get; set; }
        public DateTime? TerminationDate { get; set; }
        public string TerminationReasonCode { get; set; }
        public int? FinalCalcNow { get; set; }
        public DateTime? DateJoinedGroup { get; set; }
        public DateTime? LeaveStartDate { get; set; }
        public string NatureOfContractCode { get; set; }
        public DateTime? ProbationPeriodEndDate { get; set; }

        /// <summary>
        /// From here on, the identity and personal fields share names with EntityModel but carry
        /// only codes. EntityModel's ID properties have no counterpart here, so Mapper.Copy moves
        /// codes and text and ignores those IDs.
        /// </summary>
        public string EntityCode { get; set; }
        public string GenEntityTypeCode { get; set; }
        public string GenEntitySubTypeCode { get; set; }
        public string CompanyName { get; set; }
        public string TaxNo { get; set; }
        public string TaxOffice { get; set; }
        public DateTime? TaxRegistrationDate { get; set; }
        public string TitleTypeCode { get; set; }
        public string Initials { get; set; }
        public string FirstName { get; set; }
        public string SecondName { get; set; }
        public string OtherNames { get; set; }
        public string KnownAsName { get; set; }
        public string LastName { get; set; }
        public string MaidenName { get; set; }
        public string ArabicFullName { get; set; }
        public string MaritalStatusTypeCode { get; set; }
        public string IdentityTypeCode { get; set; }
        public string IDNumber { get; set; }
        public DateTime? BirthDate { get; set; }
        public string BirthCertificateNumber { get; set; }
        public string CityOfBirth { get; set; }
        public string Gender { get; set; }
        public string LanguageTypeCode { get; set; }
        public string NationalityCountryCode { get; set; }
        public string CountryOfBirth { get; set; }
        public string PassportNo { get; set; }
        public string PassportCountryCode { get; set; }
        public bool? Disabled { get; set; }
        public string DisabilityTypeCode { get; set; }
        public string EthnicTypeCode { get; set; }
        public string RacialGroup { get; set; }
        public string RaceGroupCode { get; set; }
        public string ReligionCode { get; set; }
        public string BloodGroup { get; set; }
        public string HomeNumber { get; set; }
        public string WorkNumber { get; set; }
        public string FaxNumber { get; set; }
        public string CellNumber { get; set; }
        public string EmailAddress { get; set; }
        public string CompanyRuleCode { get; set; }
        /// <summary>
        /// Pay figures are decimal?, so amounts keep exact decimal fractions and a missing value
        /// stays null rather than zero.
        /// </summary>
        public decimal? HoursPerPeriod { get; set; }
        public decimal? HoursPerDay { get; set; }
        public decimal? AnnualSalary { get; set; }
        public decimal? PeriodSalary { get; set; }
        public bool? OverrideAnnualBonusCalcRecurrence { get; set; }
        public int? CalendarMonth { get; set; }
        public string PeriodInMonth { get; set; }
        public int? DefaultShiftsPerPeriod { get; set; }
        public decimal? RatePerDay { get; set; }
        public decimal? RatePerHour { get; set; }
        public DateTime? PensionFundStartDate { get; set; }
        public DateTime? ProvidentFundStartDate { get; set; }
        public string ZoneCodes { get; set; }
        public string IncreaseReasonTypeCode { get; set; }
        public DateTime? MedicalStartDate { get; set; }
        public string RemunerationDefinitionHeaderCode { get; set; }
        public string CPFVoluntaryPolicyCode { get; set; }
        public string SocialSecurityFundTypeCode { get; set; }
        /// <summary>
        /// These flags are bool? and so have three states: true, false and not given.
        /// </summary>
        public bool? SDLExempt { get; set; }
        public bool? LegallyRetiredforTaxPurpose { get; set; }
        public bool? ForeignIncome { get; set; }
        public string TaxStatusCode { get; set; }
        public DateTime? TaxStartDate { get; set; }
        public string TaxCalculation { get; set; }
        public string DirectiveNumber { get; set; }
        public decimal? DirectivePercentage { get; set; }
        public decimal? DirectiveTaxAmount { get; set; }
        public decimal? DeemedRemuneration { get; set; }
        public string UseTaxValue1 { get; set; }
        public string UseTaxValue2 { get; set; }
        public string LeavePolicyCode { get; set; }
        public string PaymentRunDefCode { get; set; }
        public string RemunerationEarnDefCode { get; set; }
        public string FWLPolicyCode { get; set; }
        public DateTime? EffectiveDate { get; set; }
        public DateTime? FWLExpiryDate { get; set; }
        public string PermitNumber { get; set; }
        public DateTime? CancellationDate { get; set; }
        public DateTime? FWLIssueDate { get; set; }
        public DateTime? ArrivalDate { get; set; }
        public DateTime? ApplicationDate { get; set; }
        public string RTNumber { get; set; }
        public string RWNumber { get; set; }
        public string KartuKeluargaNumber { get; set; }
        public string HealthFacilityCode { get; set; }
        public string BPJSPensionNumber { get; set; }
        public string JPKNumber { get; set; }
        public string KPJNumber { get; set; }
        public string EmploymentStatusCode { get; set; }

        public bool? BPJSKesehatan { get; set; }
        public bool? GovernmentAssistance { get; set; }
        /// <summary>
        /// These lists use the classes below and not the Entity*Model types. A list from
        /// EntityModel therefore cannot be assigned here, Mapper.Copy skips it, and its elements
        /// have to be copied one by one.
        /// </summary>
        public List<Address> Addresses { get; set; }
        public List<Contact> Contacts { get; set; }
        public List<BankAccount> BankAccounts { get; set; }
        public List<DriversLicense> DriversLicenses { get; set; }
        public List<Hierarchy> Hierarchies { get; set; }
        public List<EmployeeGenericFieldModel> GenericFields { get; set; }

        /// <summary>
        /// All six lists start empty and non-null, so callers can add entries or loop over them
        /// without checks.
        /// </summary>
        public GetFullEmployeeDTO()
        {
            Addresses = new List<Address>();
            Contacts = new List<Contact>();
            BankAccounts = new List<BankAccount>();
            DriversLicenses = new List<DriversLicense>();
            Hierarchies = new List<Hierarchy>();
            GenericFields = new List<EmployeeGenericFieldModel>();
        }
    }

    /// <summary>
    /// Keeps the text, flags, codes and AddressID of EntityAddressModel but drops its type IDs, the
    /// PostalOffice alias and JsonPropertyList. When copying from EntityAddressModel, for example,
    /// only DistrictCode arrives, because DistrictID has no target here.
    /// </summary>
    public class Address
    {
        public int? AddressID { get; set; }
        public bool? UseWork { get; set; }
        public bool? UsePhysical { get; set; }
        public bool? UsePostal { get; set; }
        public string AddressServiceTypeCode { get; set; }
        public bool? CorrespondenceAddress { get; set; }
        public string UnitPostalNumber { get; set; }
        public string Complex { get; set; }
        public string LevelFloor { get; set; }
        public string Block { get; set; }
        public string StreetNumber { get; set; }
        public string StreetFarmName { get; set; }
        public string SuburbDistrict { get; set; }
        public string DistrictCode { get; set; }
        public string CityTown { get; set; }
        public string Province { get; set; }
        public string PostalCode { get; set; }
        public string PostalAgency { get; set; }
        public string PostOffice { get; set; }
        public string PostalAddressNumber { get; set; }
        public string OtherServiceType { get; set; }
        public bool? CareOf { get; set; }
        public string CareOfName { get; set; }
        public string CountryCode { get; set; }
    }

    /// <summary>
    /// Keeps the ID, type code and detail of EntityContactModel; ContactTypeID and JsonPropertyList
    /// have no counterpart here.
    /// </summary>
    public class Contact
    {
        public int? ContactID { get; set; }
        public string ContactTypeCode { get; set; }
        public string ContactDetail { get; set; }
    }

    /// <summary>
    /// Keeps the account and bank codes of EntityBankDetailModel but has no BankDetailID, type IDs,
    /// Status, credit line number or JsonPropertyList, so copying an account here loses those
    /// values.
    /// </summary>
    public class BankAccount
    {
        public string AccountHolderRelationship { get; set; }
        public string AccountName { get; set; }
        public string BankCode { get; set; }
        public string AccountTypeCode { get; set; }
        public string AccountNo { get; set; }
        public string BankBranchCode { get; set; }
        public string Ccy { get; set; }
        /// <summary>
        /// Non-nullable, so Mapper.Copy always writes it even when skipNull is true: a source false
        /// overwrites a target true.
        /// </summary>
        public bool DefaultInd { get; set; }
    }
}
