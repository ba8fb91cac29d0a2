/*
 * A plain data carrier derived from APIBaseModel, holding one record of an item issued to an
 * employee and of its possible return, with no logic of its own. Each lookup (item type, item
 * description, return condition) is carried as an integer ID paired with a text field.
 */
using System;

namespace ZalsaZo.DalmeNia.Models
{
    public class EmployeeItemsIssuedModel : APIBaseModel
    {
        public int EmployeeItemsIssuedID { get; set; }

        public int EmployeeID { get; set; }
        public string EmployeeCode { get; set; }
        public string CompanyRuleCode { get; set; }
        public string CompanyCode { get; set; }
        public DateTime DateIssuedToEmployee { get; set; }
        public int TypeOfItemID { get; set; }

        public string TypeOfItem { get; set; }
        public int DescriptionOfItemID { get; set; }

        public string DescriptionOfItem { get; set; }
        public int Quantity { get; set; }
        public string StockNumber { get; set; }
        public string SerialNumber { get; set; }
        public string AssetNumber { get; set; }
        public string CommentsOnIssue { get; set; }
        public string CommentsOnReturn { get; set; }
        public string ItemIssuedByEmployee { get; set; }
        /// <summary>
        /// This is a decimal amount rather than a flag, so it reads as zero when unset.
        /// </summary>
        public decimal EmployeePaidAnAmount { get; set; }
        public bool ItemMustBeReturned { get; set; }
        public string ItemReturnSetting { get; set; }
        /// <summary>
        /// DateToBeReturned and ActualReturnDate are not nullable, so an unset date reads as
        /// DateTime.MinValue instead of null.
        /// </summary>
        public DateTime DateToBeReturned { get; set; }
        public DateTime ActualReturnDate { get; set; }
        public string ReturnedToEmployee { get; set; }
        public int ConditionOfReturnedItemID { get; set; }

        public string ConditionOfReturnedItem { get; set; }
    }
}
