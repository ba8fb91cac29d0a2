using Newtonsoft.Json.Linq;

namespace ZalsaZo.DalmeNia.Models
{
    /// <summary>
    /// Payment run and remuneration definitions, each named by a nullable ID or by a code.
    /// </summary>
    public class PayslipDefModel : APIBaseModel
    {
        /// <summary>
        /// PaymentRunDef - Cannot use numbers as Codes!
        /// </summary>
        public int? PaymentRunDefID { get; set; }

        public string PaymentRunDefCode { get; set; }

        /// <summary>
        /// RemunerationEarnDef - Cannot use numbers or special characters as Codes!
        /// </summary>
        public int? RemunerationEarnDefID { get; set; }

        public string RemunerationEarnDefCode { get; set; }
    }
}
