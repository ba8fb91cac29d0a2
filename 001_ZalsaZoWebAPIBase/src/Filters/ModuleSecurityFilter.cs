/*
 * Carries an optional module name, readable through ModuleName, while GetCallType always reports
 * PerformanceModuleLoading whatever the name is.
 */
using Sage.Base.WebAPI.Security;
using System.Security.Claims;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using VIP.Base.BaseBO.Security;
using VIP.Base.BaseBO.Security.Principle;

namespace ZalsaZo.WebAPI.Base.Filters
{
    public class ModuleSecurityFilter : SecurityBaseActionFilter
    {
        private string _moduleName;

        /// <summary>
        /// Null when the parameterless constructor was used.
        /// </summary>
        public string ModuleName { get { return _moduleName; } }

        public ModuleSecurityFilter() : base() { }

        public ModuleSecurityFilter(string ModuleName)
            : base()
        {
            _moduleName = ModuleName;
        }

        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.PerformanceModuleLoading;
        }
    }
}
