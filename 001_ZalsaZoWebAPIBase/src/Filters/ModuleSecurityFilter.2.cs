/*
 * Security filter that reports ApiIsModuleAvailable as its call type and can carry a module name
 * for the check.
 */
using Sage.Base.WebAPI.Security;

namespace ZalsaZo.WebAPI.Base.Filters
{
    public class ModuleSecurityFilter : SecurityBaseActionFilter
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used; it is exposed publicly, so the
        /// security service that receives this filter can read it.
        /// </summary>
        private string _moduleName = null;

        public string ModuleName
        {
            get { return _moduleName; }
        }

        public ModuleSecurityFilter()
        { }

        public ModuleSecurityFilter(string ModuleName)
        {
            _moduleName = ModuleName;
        }

        protected override SecurityCommon.CallSecurityType GetCallType()
        {
            return SecurityCommon.CallSecurityType.ApiIsModuleAvailable;
        }
    }
}
