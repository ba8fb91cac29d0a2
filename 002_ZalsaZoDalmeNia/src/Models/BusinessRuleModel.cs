/*
 * Single-message rule result that ValidationUtils fills from broken rules and files per property.
 */
using VIP.BaseInterfaces.WebAPI.Base;

namespace ZalsaZo.DalmeNia.Models
{
    public class BusinessRuleModel : IBusinessRuleModel
    {
        public string Message { get; set; }
    }
}
