using Csla;
using System.Collections.Generic;

namespace ZalsaZo.WebAPI.Base.Models
{
    /// <summary>
    /// Create user model
    /// </summary>
    public class CreateUserBindingModel
    {
        /// <summary>
        /// Employees to create user for
        /// </summary>
        public List<int> EmployeeList { get; set; }

        /// <summary>
        /// Name of the model
        /// </summary>
        public static readonly string ModelName = typeof(CreateUserBindingModel).Name;
    }

    /// <summary>
    /// Change employee password model
    /// </summary>
    public class ChangePasswordEmployeeModel
    {
        /// <summary>
        /// Employees to change passwords for
        /// </summary>
        public List<int> EmployeeList { get; set; }

        /// <summary>
        /// Name of the model
        /// </summary>
        public static readonly string ModelName = typeof(ChangePasswordEmployeeModel).Name;
    }

    /// <summary>
    /// Claim Applicant Model
    /// </summary>
    public class ClaimApplicantModel
    {
        /// <summary>
        /// ID of Applicant
        /// </summary>
        public int ApplicantEmployeeID { get; set; }

        /// <summary>
        /// Name of the model
        /// </summary>
        public static readonly string ModelName = typeof(ClaimApplicantModel).Name;
    }
}
