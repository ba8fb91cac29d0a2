/*
 * Address record of an entity that pairs type IDs with their codes and holds usage flags and
 * free-text address lines. Every value type is nullable, so an unset field stays null rather than
 * zero or false. EntityModel holds a list of these, and Mapper can copy one onto the Address
 * class, since every Address property has a same-named, same-typed property here.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZalsaZo.DalmeNia.Models
{
    public class EntityAddressModel
    {
        public int? AddressID { get; set; }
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
        /// <summary>
        /// Alias of PostOffice, so reading or writing either name reaches the same value and JSON
        /// using either spelling fills it.
        /// </summary>
        public string PostalOffice { get => PostOffice; set => PostOffice = value; }
        public string PostalAddressNumber { get; set; }
        public string OtherServiceType { get; set; }
        public bool? CareOf { get; set; }
        public string CareOfName { get; set; }
        public string CountryCode { get; set; }
        /// <summary>
        /// A null list is left out of serialized JSON instead of being written as null.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<string> JsonPropertyList { get; set; }
    }
}
