/*
 * Full entity record with identity, personal, demographic and contact-number fields, each value
 * type nullable, plus lists of addresses, contacts and bank accounts built from the sibling
 * models. Its JSON form goes through EntityModelConverter. The constructor gives the three lists
 * empty instances, so a new model can be filled without null checks.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using ZalsaZo.DalmeNia.Converters;

namespace ZalsaZo.DalmeNia.Models
{
    /// <summary>
    /// Newtonsoft looks up EntityModelConverter for this type whenever it reads or writes one,
    /// whether top-level or nested.
    /// </summary>
    [JsonConverter(typeof(EntityModelConverter))]
    public class EntityModel
    {
        public int? GenEntityID { get; set; }
        public string EntityCode { get; set; }
        public int? GenEntityTypeID { get; set; }
        public string GenEntityTypeCode { get; set; }
        public int? GenEntitySubTypeID { get; set; }
        public string GenEntitySubTypeCode { get; set; }
        public int? TitleTypeID { get; set; }
        public string TitleTypeCode { get; set; }
        public string Initials { get; set; }
        public string FirstName { get; set; }
        public string SecondName { get; set; }
        public string OtherNames { get; set; }
        public string KnownAsName { get; set; }
        public string LastName { get; set; }
        public string MaidenName { get; set; }
        public string IDNumber { get; set; }
        public int? IdentityTypeID { get; set; }
        public string IdentityTypeCode { get; set; }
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
        public string HomeNumber { get; set; }
        public string WorkNumber { get; set; }
        public string FaxNumber { get; set; }
        public string CellNumber { get; set; }
        public string EmailAddress { get; set; }
        public int? MaritalStatusTypeID { get; set; }
        public string MaritalStatusTypeCode { get; set; }
        /// <summary>
        /// Omitted from serialized JSON when null; unlike the three lists below, the constructor
        /// does not create it.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<string> JsonPropertyList { get; set; }
        /// <summary>
        /// These element types differ from those of the Address, Contact and BankAccount lists of
        /// GetFullEmployeeDTO, so Mapper.Copy between the two classes skips all three lists.
        /// </summary>
        public List<EntityAddressModel> Addresses { get; set; }
        public List<EntityContactModel> Contacts { get; set; }
        public List<EntityBankDetailModel> BankAccounts { get; set; }

        /// <summary>
        /// Gives each of the three lists an empty instance so items can be added at once.
        /// </summary>
        public EntityModel()
        {
            Addresses = new List<EntityAddressModel>();
            Contacts = new List<EntityContactModel>();
            BankAccounts = new List<EntityBankDetailModel>();
        }
    }
}
