/*
 * Request body carrying the claim applicant's employee ID; ModelName holds the type name.
 */
namespace ZalsaZo.WebAPI.Base.Models
{
    public class ClaimApplicantModel
    {        
        public int ApplicantEmployeeID { get; set; }

        public static readonly string ModelName = typeof(ClaimApplicantModel).Name;
    }
}
