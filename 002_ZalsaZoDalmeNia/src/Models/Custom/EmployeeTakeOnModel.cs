using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using ZalsaZo.DalmeNia.Converters;
using ZalsaZo.DalmeNia.Models.Custom;

namespace ZalsaZo.DalmeNia.Models.Custom
{
    /// <summary>
    /// One generic field entry for an employee, with its value held as a string.
    /// </summary>
    public partial class EmployeeGenericFieldModel
    {
        /// <summary>
        /// Non-nullable, so 0 is sent when only GenericField is given.
        /// </summary>
        public int FieldDescriptionID { get; set; }

        public string GenericField { get; set; }

        public string Value { get; set; }
    }
}


namespace ZalsaZo.DalmeNia.Models
{
    /// <summary>
    /// Serialized and deserialized through EmployeeTakeOnConverter, so the JSON shape comes from
    /// that converter rather than the plain property layout, and these attributes alone do not show
    /// the wire format.
    /// </summary>
    [JsonConverter(typeof(EmployeeTakeOnConverter))]
    public class EmployeeTakeOnModel : APIBaseModel
    {
        /// <summary>
        /// The whole employee take-on request: one GenEntity and Employee with optional sections
        /// and child lists.
        /// </summary>
        public bool ExistingEntityOverride { get; set; }

        /// <summary>
        /// Populate the required GenEntity fields here (see our API Guide for all required Employee data).
        /// Required to take on a new employee. Otherwise set the EntityID on the EntityModel to an existing
        /// Employee ID to update Employee information.
        /// </summary>
        public GenEntityModel GenEntity { get; set; }

        /// <summary>
        /// Populate the required Employee fields here (see our API Guide for all required Employee data).
        /// </summary>
        public EmployeeModel Employee { get; set; }
        /// <summary>
        /// Single sub-models are left null when a section is not sent; none of them is created by a
        /// constructor.
        /// </summary>
        public EmployeeRuleModel EmployeeRule { get; set; }
        public EmployeeTaxModel EmployeeTax { get; set; }
        public EmployeeLeavePolicyModel EmployeeLeavePolicy { get; set; }
        public PayslipDefModel PayslipDef { get; set; }
        public EmployeeFWLModel EmployeeFWL { get; set; }
        /// <summary>
        /// The property has the same name as its type.
        /// </summary>
        public EmployeeIndonesiaReportFieldsModel EmployeeIndonesiaReportFieldsModel { get; set; }

        /// <summary>
        /// Populate with a list of addresses (work, physical or postal) per the available enum.
        /// You may send multiple addresses in the list.
        /// If an EmployeeID has been sent a new address will be added to the existing ones, unless specifying a AddressID (meaning you can edit that specific record)
        /// </summary>
        public List<AddressModel> Addresses { get; set; }
        /// <summary>
        /// Child lists start as null and are never created empty, so code reading them has to check
        /// for null.
        /// </summary>
        public List<ContactModel> Contacts { get; set; }
        public List<BankDetailModel> BankAccounts { get; set; }
        public List<DriversLicenseModel> DriversLicenses { get; set; }
        public List<EmployeeRuleHierarchyRelModel> Hierarchies { get; set; }
        /// <summary>
        /// Null and empty lists are both possible here; nothing in this type tells them apart.
        /// </summary>
        public List <EmployeeGenericFieldModel> GenericFields { get; set; }

    }

    /// <summary>
    /// Holds both person and company fields; which of them apply is not decided here.
    /// </summary>
    public class GenEntityModel
    {
        /// <summary>
        /// A null ID suggests a new entity; the summary on GenEntity above names EntityID for
        /// updates.
        /// </summary>
        public int? GenEntityID { get; set; }
        public string EntityCode { get; set; }
        public int? GenEntityTypeID { get; set; }
        public string GenEntityTypeCode { get; set; }
        public int? GenEntitySubTypeID { get; set; }
        public string GenEntitySubTypeCode { get; set; }
        public string CompanyName { get; set; }
        public string TaxNo { get; set; }
        public string TaxOffice { get; set; }
        public DateTime? TaxRegistrationDate { get; set; }
        public string VATNo { get; set; }
        public string CompanyRegistrationNo { get; set; }
        public DateTime? CompanyRegistrationDate { get; set; }
        public int? TitleTypeID { get; set; }
        public string TitleTypeCode { get; set; }
        public string Initials { get; set; }
        public string FirstName { get; set; }
        public string SecondName { get; set; }
        public string OtherNames { get; set; }
        public string KnownAsName { get; set; }
        public string LastName { get; set; }
        public string MaidenName { get; set; }
        public string ArabicFullName { get; set; }
        public int? MaritalStatusTypeID { get; set; }
        public string MaritalStatusTypeCode { get; set; }
        public int? IdentityTypeID { get; set; }
        public string IdentityTypeCode { get; set; }
        public string IDNumber { get; set; }
        public DateTime? IDNumberExpiryDate { get; set; }
        public DateTime? BirthDate { get; set; }
        public string BirthCertificateNumber { get; set; }
        public string CityOfBirth { get; set; }
        public string Gender { get; set; }
        public int? LanguageTypeID { get; set; }
        public string LanguageTypeCode { get; set; }
        public string NationalityCountryCode { get; set; }
        public string CountryOfBirth { get; set; }
        public string PassportNo { get; set; }
        public string PassportCountryCode { get; set; }
        public bool? Disabled { get; set; }
        public int? DisabilityTypeID { get; set; }
        public string DisabilityTypeCode { get; set; }
        public int? EthnicTypeID { get; set; }
        public string EthnicTypeCode { get; set; }
        public string RacialGroup { get; set; }
        public int? RaceGroupID { get; set; }
        public string RaceGroupCode { get; set; }
        public int? ReligionID { get; set; }
        public string ReligionCode { get; set; }
        public string BloodGroup { get; set; }
        /// <summary>
        /// Phone and email fields sit here as well as in the Contacts list; nothing here keeps them
        /// in step.
        /// </summary>
        public string HomeNumber { get; set; }
        public string WorkNumber { get; set; }
        public string FaxNumber { get; set; }
        public string CellNumber { get; set; }
        public string EmailAddress { get; set; }
    }

    /// <summary>
    /// Full licence model with type IDs next to the codes, and the APIBaseModel fields.
    /// </summary>
    public class DriversLicenseModel : APIBaseModel
    {
        public string EmployeeCode { get; set; }
        public string CompanyRuleCode { get; set; }
        public string CompanyCode { get; set; }
        public int? DriversLicensesID { get; set; }
        public DateTime? IssueDate { get; set; }
        public DateTime? ExpiryDate { get; set; }
        public string LicenseNumber { get; set; }
        /// <summary>
        /// Category and restriction can be given by nullable ID or by code.
        /// </summary>
        public int? LicenseCategoriesTypeID { get; set; }
        public string LicenseCategoriesTypeCode { get; set; }
        public int? LicenseRestrictionsTypeID { get; set; }
        public string LicenseRestrictionsTypeCode { get; set; }
        public string CountryCode { get; set; }
        //Property to maintain backwards compatibility
        public string DriversLicCountryCode { get { return CountryCode; } set { CountryCode = value; } }
    }

    /// <summary>
    /// Bank, branch and account type IDs are non-nullable, so they are sent as 0 when only the
    /// codes are set.
    /// </summary>
    public class BankDetailModel : APIBaseModel
    {
        public string EmployeeCode { get; set; }
        public string CompanyRuleCode { get; set; }
        public string CompanyCode { get; set; }
        public string AccountHolderRelationship { get; set; }
        public string AccountName { get; set; }
        public int BankID { get; set; }
        public string BankCode { get; set; }
        public int AccountTypeID { get; set; }
        public string AccountTypeCode { get; set; }
        public string AccountNo { get; set; }
        public int BankBranchID { get; set; }
        public string BankBranchCode { get; set; }
        /// <summary>
        /// Currency code given as a string.
        /// </summary>
        public string Ccy { get; set; }
        public bool DefaultInd { get; set; }
        /// <summary>
        /// Serialized as CreditLineNumber, so the JSON name differs from the property name.
        /// </summary>
        [JsonProperty(PropertyName = "CreditLineNumber")]
        public string NedInformCreditLineNumber { get; set; }
        /// <summary>
        /// A null value suggests a new bank account record.
        /// </summary>
        public int? BankDetailID { get; set; }
        public string Status { get; set; }
    }

    /// <summary>
    /// Identifies the leave transaction to cancel by ID, plus the employee and a reference.
    /// </summary>
    public class CancelLeaveTransactionModel : APIBaseModel
    {
        public int LeaveTransactionID { get; set; }
        public int EmployeeID { get; set; }
        public string ReferenceNumber { get; set; }
    }

    public class APIBaseModel
    {
        /// <summary>
        /// Primary key unique to the API.
        /// </summary>
        [JsonProperty( NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore )]
        public System.Guid APILineID { get; set; }

        /// <summary>
        /// Used for mapping Detail (Child) objects to their corresponding Header (Parent).
        /// </summary>
        [JsonProperty( NullValueHandling = NullValueHandling.Ignore )]
        public string GroupKey { get; set; }

        /// <summary>
        /// Used on an update, specifies which fields (only) should be updated in the DB.
        /// .. If populated only the fields specified below will be updated.
        /// .. If not provided, all fields will be updated.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<string> JsonPropertyList { get; set; }
    }

    /// <summary>
    /// A null AddressID adds an address; set it to edit that record.
    /// </summary>
    public class AddressModel : APIBaseModel
    {
        public string EmployeeCode { get; set; }
        public string CompanyRuleCode { get; set; }
        public string CompanyCode { get; set; }
        public int? AddressID { get; set; }
        /// <summary>
        /// The three Use flags are nullable and independent; nothing here stops more than one from
        /// being set.
        /// </summary>
        public bool? UseWork { get; set; }
        public bool? UsePhysical { get; set; }
        public bool? UsePostal { get; set; }
        public int? AddressServiceTypeID { get; set; }
        public string AddressServiceTypeCode { get; set; }
        public bool? CorrespondenceAddress { get; set; }
        public string UnitPostalNumber { get; set; }
        public string Complex { get; set; }
        public string LevelFloor { get; set; }
        public string Block { get; set; }
        public string StreetNumber { get; set; }
        public string StreetFarmName { get; set; }
        public string SuburbDistrict { get; set; }
        public int? DistrictID { get; set; }
        public string DistrictCode { get; set; }
        public string CityTown { get; set; }
        public string Province { get; set; }
        public string PostalCode { get; set; }
        public string PostalAgency { get; set; }
        public string PostOffice { get; set; }
        //As POS API uses Post, and PSP UI uses Postal, this property is to support both globally
        public string PostalOffice { get { return PostOffice; } set { PostOffice = value; } }
        public string PostalAddressNumber { get; set; }
        public string OtherServiceType { get; set; }
        public bool? CareOf { get; set; }
        public string CareOfName { get; set; }
        public string CountryCode { get; set; }
    }
}
