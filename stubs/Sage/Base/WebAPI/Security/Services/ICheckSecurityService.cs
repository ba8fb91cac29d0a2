// Stand-in for the maker's Web API base (Sage.Base.WebAPI.Security.Services): the security check a host registers, written from its callers.
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http.Filters;
using Sage.Base.WebAPI.Security.Models;

namespace Sage.Base.WebAPI.Security.Services
{
    public interface ICheckSecurityService
    {
        Task<CheckSecurityResultModel> CheckSecurityPerType(HttpRequestMessage request, ActionFilterAttribute ActionFilter, Dictionary<string, object> Arguments);
    }
}
