using Sage.Base.WebAPI.Security;
using System.Security.Claims;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using VIP.Base.BaseBO.Security;
using VIP.Base.BaseBO.Security.Principle;

namespace ZalsaZo.WebAPI.Base.Filters
{
    //You use this adminstration CRUD (Create, Read, Update, Delete) security type to limit
    //    who can view, capture, modify and authorise:
    //    Entity records, person records and employee records
    //    Entity addresses, contact numbers and emails
    //    Person addresses, contact numbers and emails
    //     Employee addresses, contact numbers and emails
    //    Medical aids, medical aid beneficiaries and medical aid claims
    //    Disability details
    //    Passport and visa details
    //    Age Restriction
    public class CreateUserSecurityFilter : SecurityBaseActionFilter
    {
        /// <summary>
        /// Maps to AdministrationCreateUser, the administration CRUD security type described above.
        /// </summary>
        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.AdministrationCreateUser;
        }
    }
}
