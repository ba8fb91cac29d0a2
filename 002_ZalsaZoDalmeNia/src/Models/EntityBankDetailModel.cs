/*
 * Bank account record of an entity, pairing bank, branch and account type IDs with their codes.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZalsaZo.DalmeNia.Models
{
    public class EntityBankDetailModel
    {
        public int? BankDetailID { get; set; }
        public string AccountHolderRelationship { get; set; }
        public string AccountName { get; set; }
        public int? BankID { get; set; }
        public string BankCode { get; set; }
        public int? AccountTypeID { get; set; }
        public string AccountTypeCode { get; set; }
        public string AccountNo { get; set; }
        public int? BankBranchID { get; set; }
        public string BankBranchCode { get; set; }
        public string Ccy { get; set; }
        /// <summary>
        /// Plain bool, so it reads false when absent and Mapper.Copy never skips it as null.
        /// </summary>
        public bool DefaultInd { get; set; }
        /// <summary>
        /// Serialized and read under the JSON name CreditLineNumber, not under the property name.
        /// </summary>
        [JsonProperty("CreditLineNumber")]
        public string NedInformCreditLineNumber { get; set; }
        public string Status { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<string> JsonPropertyList { get; set; }
    }
}
