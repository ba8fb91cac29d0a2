/*
 * Decides whether an impersonated user may act on an employee or entity during Web API calls,
 * using rows from the employee reports-to query. CheckSecurity is the main path. It resolves the
 * impersonated entity's employee IDs, applies the view-employee rule where needed, loads the
 * reports-to rows for those IDs and the user, finds a row that matches the target and tests that
 * row's permission flag in CanView. The other checks reuse the same two lookups to match an
 * entity, its parent entity or an employee ID. Each lookup result is cached for 20 minutes, mostly
 * in MemoryCache.Default under prefixed keys, while the claims check keeps its own locked
 * dictionary.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http.Filters;
using Sage.Base.WebAPI.Security;
using ZalsaZo.API.Employee;
using ZalsaZo.API.Security;
using ZalsaZo.WebAPI.Base.Filters;
using VIP.Base.BaseBO.Workflow;
using VIP.Base.BaseCsla;
using VIP.Base.BaseCsla.Authentication;
using VIP.Base.Si.Base;
using static Sage.Base.WebAPI.Security.SecurityCommon;
using static VIP.Base.BaseBO.Workflow.WorkflowConst;
using static ZalsaZo.WebAPI.Base.Filters.PerformanceContractSecurityFilter;
using static ZalsaZo.WebAPI.Base.Filters.TrainingSecurityFilter;

namespace ZalsaZo.WebAPI.Base.Helpers
{
    internal static class BaseCallSecurity
    {
        /// <summary>
        /// The cache policies are shared static instances. Each lookup sets its policy's
        /// AbsoluteExpiration to 20 minutes from now before it may Add an entry with it.
        /// </summary>
        private static System.Runtime.Caching.CacheItemPolicy _entityParentEntityCacheItemPolicy = new System.Runtime.Caching.CacheItemPolicy();
        private static System.Runtime.Caching.CacheItemPolicy _canViewEmployeeRuleCacheItemPolicy = new System.Runtime.Caching.CacheItemPolicy();
        private static System.Runtime.Caching.CacheItemPolicy _accessEntityReportsToImpersonatedEntityCacheItemPolicy = new System.Runtime.Caching.CacheItemPolicy();
        /// <summary>
        /// Time the claims dictionary was last recreated; it is read or replaced only under
        /// _accessEmployeeClaimsObjectLock.
        /// </summary>
        private static System.DateTime? _accessEmployeeClaimsLastCleared = null;
        private static object _accessEmployeeClaimsObjectLock = new object();
        /// <summary>
        /// Claims results keyed by the four IDs joined with dots. The whole dictionary is replaced
        /// once it is older than 20 minutes, instead of entries expiring one by one.
        /// </summary>
        private static System.Collections.Specialized.HybridDictionary _accessEmployeeClaimsCacheList = null;
        private static System.DateTime? _employeeIDCacheListLastCleared = null;
        private static object _employeeIDCacheListObjectLock = new object();
        private static System.Collections.Specialized.HybridDictionary _employeeIDCacheList = null;
        private static System.Runtime.Caching.CacheItemPolicy _impersonatedEntityIDCacheItemPolicy = new System.Runtime.Caching.CacheItemPolicy();
        private static System.Runtime.Caching.CacheItemPolicy userReportsToEmployeeCacheItemPolicy = new System.Runtime.Caching.CacheItemPolicy();
		/// <summary>
		/// Returns true when the filter's SecurityCallType is satisfied for the target employee
		/// (actionOnEmployeeID, or else the impersonated employee) among the reports-to rows of the
		/// impersonated entity and user. A None type always fails.
		/// </summary>
		internal static async Task<bool> CheckSecurity(int impersonatedEmployeeID, int impersonatedEntityID, int impersonatedVipUserID, int? actionOnEmployeeID, ActionFilterAttribute ActionFilter)
        {
            var callSecurityType = (ActionFilter as SecurityBaseActionFilter).SecurityCallType;

            if (callSecurityType == CallSecurityType.None)
            {
                return false;
            }

            // An empty string means the impersonated entity yielded no employee IDs, so there are
            // no reports-to rows to check.
            var commaSeperatedEmployeeIDs = await GetEmployeeIDString(impersonatedEntityID);

            if (string.IsNullOrEmpty(commaSeperatedEmployeeIDs))
            {
                // With no employees, approval calls pass outright and view calls depend only on
                // the view rule; every other type is refused.
                if (callSecurityType == CallSecurityType.ApprovalEmployee)
                {
                    return true;
                }

                return (callSecurityType == CallSecurityType.ViewEmployee && await CanViewEmployeeRule(actionOnEmployeeID, impersonatedEntityID, impersonatedVipUserID));
            }

            // Approval calls skip the view rule, so the flag stays true for them.
            var canViewEmployee = true;
            if (callSecurityType != CallSecurityType.ApprovalEmployee)
            {
                canViewEmployee = await CanViewEmployeeRule(actionOnEmployeeID, impersonatedEntityID, impersonatedVipUserID);
            }

            if (callSecurityType == CallSecurityType.ViewEmployee)
            {
                return canViewEmployee;
            }

            // Any other type whose target fails the view rule stops here, before the reports-to
            // query runs.
            if (!canViewEmployee && callSecurityType != CallSecurityType.ApprovalEmployee)
            {
                return false;
            }

            var employeesList = await GetReportsToEmployeeList(impersonatedVipUserID, commaSeperatedEmployeeIDs);

            if (employeesList == null)
            {
                return false;
            }

            oGetEntityESSEmployeeIDsList impersonationEntityEmployeeList = null;
            // The employee to match is the action's target when HasValidValue holds for it,
            // otherwise the impersonated employee. For example, with actionOnEmployeeID null and
            // impersonatedEmployeeID 42, only rows for 42 match.
            var idToCheck = actionOnEmployeeID.HasValidValue() ? actionOnEmployeeID.Value : impersonatedEmployeeID;
            // Approval always matches against the impersonated employee. When that ID isn't valid,
            // the entity's own employee list is loaded so that a row for any of those employees
            // counts as a match.
            if (callSecurityType == CallSecurityType.ApprovalEmployee)
            {
                idToCheck = impersonatedEmployeeID;
                if (!impersonatedEmployeeID.HasValidValue())
                {
                    impersonationEntityEmployeeList = await GetEmployeeIDObjectList(impersonatedEntityID);
                }
            }

            foreach (var employee in employeesList)
            {
                bool canContinue = employee.EmployeeID == idToCheck;

                if (impersonationEntityEmployeeList != null && impersonationEntityEmployeeList.Any())
                {
                    foreach (var ile in impersonationEntityEmployeeList)
                    {
                        if (ile.EmployeeID == employee.EmployeeID)
                        {
                            canContinue = true;
                            break;
                        }
                    }
                }

                // A performance-review check needs only a matching row; no permission flag is
                // tested.
                if (canContinue && callSecurityType == CallSecurityType.HasPerformanceReview)
                {
                    return true;
                }

                // For performance contracts, CheckImpersonations inverts the match: a row for some
                // other employee that has contract access passes. Otherwise only the matching row
                // can pass. A filter of another type skips every row.
                if (callSecurityType == CallSecurityType.PerformanceContract)
                {
                    var filter = ActionFilter as ZalsaZo.WebAPI.Base.Filters.PerformanceContractSecurityFilter;

                    if (filter == null)
                    {
                        continue;
                    }

                    if (filter.CheckImpersonations && !canContinue && CanView(employee, ActionFilter))
                    {
                        return true;
                    }

                    if (!filter.CheckImpersonations && canContinue && CanView(employee, ActionFilter))
                    {
                        return true;
                    }

                    continue;
                }

                // View-reports checks test every row's flag, matched or not; other types test only
                // matching rows.
                if (!canContinue && callSecurityType != CallSecurityType.ViewReports)
                {
                    continue;
                }

                if (CanView(employee, ActionFilter))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Grants access when the target entity, or its direct parent entity, is the GenEntityID of
        /// one of the reports-to rows. Only one parent level is checked, and a null or invalid
        /// target fails.
        /// </summary>
        internal static async Task<bool> CheckImpersonationEntitySecurity(int impersonatedEmployeeID, int impersonatedEntityID, int impersonatedVipUserID, int? actionOnEntityID)
        {
            var commaSeperatedEmployeeIDs = await GetEmployeeIDString(impersonatedEntityID);

            if (string.IsNullOrEmpty(commaSeperatedEmployeeIDs))
            {
                return false;
            }

            var employeesList = await GetReportsToEmployeeList(impersonatedVipUserID, commaSeperatedEmployeeIDs);

            if (employeesList == null)
            {
                return false;
            }

            if (!actionOnEntityID.HasValidValue())
            {
                return false;
            }

            foreach (var employee in employeesList)
            {
                if (employee.GenEntityID == actionOnEntityID)
                {
                    return true;
                }
            }

            // The parent lookup runs only after no row matched the entity itself.
            var parentEntityEntityID = await getEntityParentEntityID(actionOnEntityID, impersonatedEntityID, impersonatedVipUserID);

            if (!parentEntityEntityID.HasValidValue())
            {
                return false;
            }

            foreach (var employee in employeesList)
            {
                if (employee.GenEntityID == parentEntityEntityID)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Grants access when actionOnEmployeeID appears among the reports-to rows; unlike
        /// CheckSecurity, no permission flag is tested.
        /// </summary>
        internal static async Task<bool> CheckImpersonationEmployeeSecurity(int actionOnEmployeeID, int impersonatedEntityID, int impersonatedVipUserID)
        {
            var commaSeperatedEmployeeIDs = await GetEmployeeIDString(impersonatedEntityID);

            if (string.IsNullOrEmpty(commaSeperatedEmployeeIDs))
            {
                return false;
            }

            var employeesList = await GetReportsToEmployeeList(impersonatedVipUserID, commaSeperatedEmployeeIDs);

            if (employeesList == null)
            {
                return false;
            }

            foreach (var employee in employeesList)
            {
                if (employee.EmployeeID == actionOnEmployeeID)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the first parent GenEntityID for the entity, or null when there is none. The
        /// caller's IDs are part of the cache key, but the query uses only actionOnEntityID.
        /// </summary>
        internal static async Task<int?> getEntityParentEntityID(int? actionOnEntityID, int impersonatedEntityID, int impersonatedVipUserID)
        {
            if (!actionOnEntityID.HasValue)
            {
                return null;
            }

            var cacheKey = $"entparentent-{actionOnEntityID}.{impersonatedEntityID}.{impersonatedVipUserID}";
            _entityParentEntityCacheItemPolicy.AbsoluteExpiration = DateTime.Now.AddMinutes(20);
            var cache = System.Runtime.Caching.MemoryCache.Default;
            oGetEntityParentEntityIDList parentEntityList;
            if (cache.Contains(cacheKey))
            {
                // A stored -1 marks "no parent" so that misses are cached too, and it is turned
                // back into null here. For example, if entity 15 has parent 7, key
                // entparentent-15.3.9 holds 7 and later calls return 7 without querying.
                var objParentEntityID = cache.Get(cacheKey);
                if (objParentEntityID == null)
                {
                    return null;
                }
                int parentEntityID = -1;
                int.TryParse(objParentEntityID.ToString(), out parentEntityID);
                if (parentEntityID == -1)
                {
                    return null;
                }
                return parentEntityID;
            }
            parentEntityList = await oGetEntityParentEntityIDList.GetoGetEntityParentEntityIDListAsync(new iGetEntityParentEntityID() { GenEntityID = actionOnEntityID.Value }, false);

            
            // An empty result, or a first row without GenEntityID, is cached as the -1 marker.
            if (parentEntityList == null || parentEntityList.Count == 0 || (parentEntityList.Count > 0 && !parentEntityList.First().GenEntityID.HasValue))
            {
                cache.Add(cacheKey, -1, _entityParentEntityCacheItemPolicy);
                return null;
            }
            else if (parentEntityList.Any())
            {
                cache.Add(cacheKey, parentEntityList.First().GenEntityID, _entityParentEntityCacheItemPolicy);
                return parentEntityList.First().GenEntityID;
            }
            else
            {
                cache.Add(cacheKey, -1, _entityParentEntityCacheItemPolicy);
                return null;
            }
        }

        internal static async Task<bool> CanViewEmployeeRule(int? actionOnEmployeeID, int impersonatedEntityID, int impersonatedVipUserID)
        {
            // With no target employee there is nothing to restrict, so the rule passes.
            if (!actionOnEmployeeID.HasValue)
            {
                return true;
            }

            var cacheKey = $"canviewEmpRule-{actionOnEmployeeID}.{impersonatedEntityID}.{impersonatedVipUserID}";
            _canViewEmployeeRuleCacheItemPolicy.AbsoluteExpiration = DateTime.Now.AddMinutes(20);
            var cache = System.Runtime.Caching.MemoryCache.Default;
            if (cache.Contains(cacheKey))
            {
                return (bool)cache.Get(cacheKey);
            }
            // The query runs with ByPassSecurity set and the StaticAuth security view added as
            // custom SQL. Access depends on the first row's RecordCount being above zero, and a
            // null or empty result is cached as false.
            var hasAccessInput = new iHasAccessToEmployee() { EmployeeID = actionOnEmployeeID.Value, ImpersonatedGenEntityID = impersonatedEntityID, ImpersonatedVIPUserID = impersonatedVipUserID };
            hasAccessInput.CustomSqlList.Add(new CustomSQL(StaticAuth.GetSecurityView()));
            hasAccessInput.ByPassSecurity = true;
            var accessRows = await oHasAccessToEmployeeList.GetoHasAccessToEmployeeListAsync(hasAccessInput, false);

            if (accessRows == null || accessRows.Count == 0)
            {
                cache.Add(cacheKey, false, _canViewEmployeeRuleCacheItemPolicy);
                return false;
            }
            cache.Add(cacheKey, accessRows[0].RecordCount > 0, _canViewEmployeeRuleCacheItemPolicy);
            return accessRows[0].RecordCount > 0;
        }

        /// <summary>
        /// Asks the command whether genEntityID reports to the impersonated entity. An unset
        /// CanAccessEntity counts as false, and the result is cached under both IDs.
        /// </summary>
        public static async Task<bool> AccessEntityReportsToImpersonatedEntity(int impersonatedGenEntityID, int genEntityID)
        {
            var cacheKey = $"reportstoentimp-{impersonatedGenEntityID}.{genEntityID}";
            _accessEntityReportsToImpersonatedEntityCacheItemPolicy.AbsoluteExpiration = DateTime.Now.AddMinutes(20);
            var cache = System.Runtime.Caching.MemoryCache.Default;
            if (cache.Contains(cacheKey))
            {
                return (bool)cache.Get(cacheKey);
            }

            var accessEntity = await AccessEntityReportsToImpersonatedEntityCommand.CallAccessEntityReportsToImpersonatedEntityCommandAsync(new iAccessEntityReportsToImpersonatedEntity(impersonatedGenEntityID, genEntityID));
			var returnValue = accessEntity.CanAccessEntity.HasValue ? accessEntity.CanAccessEntity.Value : false;
			cache.Add(cacheKey, returnValue, _accessEntityReportsToImpersonatedEntityCacheItemPolicy);
            return returnValue;
        }

        public static async Task<bool> AccessEmployeeClaims(int impersonatedEmployeeID, int employeeID, int claimID, int groupedClaimID)
        {
            var cacheKey = $"{impersonatedEmployeeID}.{employeeID}.{claimID}.{groupedClaimID}";

            // The lock guards only the dictionary reads and writes, because C# does not allow
            // await inside lock. Concurrent misses for one key may therefore each call the
            // command, and the later write replaces the earlier one.
            lock (_accessEmployeeClaimsObjectLock)
            {
                // Recreating the dictionary drops every entry at once: a result stored at minute 0
                // is gone on the first call after minute 20.
                if (_accessEmployeeClaimsCacheList == null || _accessEmployeeClaimsCacheList == null || (DateTime.Now - _accessEmployeeClaimsLastCleared.Value).TotalMinutes > 20)
                {
                    _accessEmployeeClaimsCacheList = new System.Collections.Specialized.HybridDictionary();
                    _accessEmployeeClaimsLastCleared = DateTime.Now;
                }

                if (_accessEmployeeClaimsCacheList.Contains(cacheKey))
                {
                    return (bool)_accessEmployeeClaimsCacheList[cacheKey];
                }
            }

            var claimAccess = await ClaimSecurityAccessCommand.CallClaimSecurityAccessCommandAsync(new iClaimSecurityAccess(impersonatedEmployeeID, employeeID, claimID, groupedClaimID));

            // An unset HasAccess is treated as no access and cached that way.
            var hasAccess = claimAccess.HasAccess.HasValue ? claimAccess.HasAccess.Value : false;
            lock (_accessEmployeeClaimsObjectLock)
            {
                _accessEmployeeClaimsCacheList[cacheKey] = hasAccess;
            }
            return hasAccess;
        }

        /// <summary>
        /// Maps the call's security type to one permission field on the reports-to row; types not
        /// listed return false.
        /// </summary>
        private static bool CanView(oGetEmployeeReportsTo employee, ActionFilterAttribute ActionFilter)
        {
            var callSecurityType = (ActionFilter as SecurityBaseActionFilter).SecurityCallType;
            switch (callSecurityType)
            {
                // Write checks for banking and basic details need the int field to equal 1, while
                // their Read variants accept any value except Hide's.
                case CallSecurityType.BankingDetailEmployee:
                    {
                        return employee.CreateBankDetailWorkflowItem == 1 ? true : false;
                    }
                case CallSecurityType.BankingDetailEmployeeRead:
                    {
                        return employee.CreateBankDetailWorkflowItem != (int)eWorkflowAccess.Hide;
                    }
                case CallSecurityType.BasicDetailEmployee:
                    {
                        return employee.CreateBasicInfoWorkflowItem == 1 ? true : false;
                    }
                case CallSecurityType.BasicDetailEmployeeRead:
                    {
                        return employee.CreateBasicInfoWorkflowItem != (int)eWorkflowAccess.Hide;
                    }
                case CallSecurityType.ClaimsEmployee:
                    {
                        return employee.CreateClaimsWorkflowItem == true ? true : false;
                    }
                case CallSecurityType.ApprovalEmployee:
                    {
                        return employee.ApproveWorkflowItem == true ? true : false;
                    }
                case CallSecurityType.LeaveEmployee:
                    {
                        return employee.CreateLeaveWorkflowItem == true ? true : false;
                    }
                case CallSecurityType.OtherWorkflowEmployee:
                    {
                        return employee.CreateOtherWorkflowItem == true ? true : false;
                    }
                case CallSecurityType.ViewPayslips:
                    {
                        return employee.ViewPayslip == true ? true : false;
                    }
                case CallSecurityType.ViewReports:
                    {
                        return employee.ViewReports == true ? true : false;
                    }
                case CallSecurityType.ViewTaxCertificates:
                    {
                        return employee.ViewTaxCertificates == true ? true : false;
                    }
                case CallSecurityType.ChangePasswordEmployee:
                    {
                        return employee.ChangeDirectReportsToPassword == true ? true : false;
                    }
                case CallSecurityType.CreateDirectReportsUser:
                    {
                        return employee.CreateDirectReportsToUserAccounts == true ? true : false;
                    }
                case CallSecurityType.BeneficiaryEmployee:
                    {
                        return employee.CreateBeneficiaryWorkflowItem == true ? true : false;
                    }
                case CallSecurityType.DriversLicenseEmployee:
                    {
                        return employee.DriversLicenseWorkflowItem == true ? true : false;
                    }
                // Training and qualification share these call types. The filter's type picks which
                // workflow column is compared with the filter's required Access, and any other
                // filter is refused.
                case CallSecurityType.TrainingCreate:
                case CallSecurityType.TrainingEdit:
                    {
                        if (ActionFilter is TrainingSecurityFilter)
                        {
                            var workflowAccess = (eWorkflowAccess)employee.TrainingWorkflowItem;
                            return CanViewWorkflowAccess(workflowAccess, (ActionFilter as TrainingSecurityFilter).Access);

                        }
                        else if (ActionFilter is QualificationSecurityFilter)
                        {
                            var workflowAccess = (eWorkflowAccess)employee.QualificationWorkflowItem;
                            return CanViewWorkflowAccess(workflowAccess, (ActionFilter as QualificationSecurityFilter).Access);
                        }
                        return false;
                    }
                case CallSecurityType.PerformanceContract:
                    {
                        var workflowAccess = (eWorkflowAccess)employee.PerformanceContracts;
                        return CanViewWorkflowAccess(workflowAccess, (ActionFilter as Filters.PerformanceContractSecurityFilter).Access);
                    }
                case CallSecurityType.PerformanceReview:
                    {
                        return employee.PerformanceReview == true ? true : false;
                    }
                default:
                    return false;
            }
        }

        /// <summary>
        /// Compares the row's access level with the level the filter requires. Hide on the row
        /// always refuses, a filter requiring Hide accepts anything else, View accepts any level
        /// numerically above Hide, and Edit needs exactly Edit. For example, row View with filter
        /// Edit gives false.
        /// </summary>
        private static bool CanViewWorkflowAccess(eWorkflowAccess WorkflowAccess, eWorkflowAccess FilterAccess)
        {
            if (WorkflowAccess == eWorkflowAccess.Hide)
            {
                return false;
            }
            if (FilterAccess == eWorkflowAccess.Hide)
            {
                return true;
            }

            if (FilterAccess == eWorkflowAccess.View)
            {
                return (int)WorkflowAccess > (int)eWorkflowAccess.Hide;
            }
            if (FilterAccess == eWorkflowAccess.Edit)
            {
                return WorkflowAccess == eWorkflowAccess.Edit;
            }
            return false;
        }

        /// <summary>
        /// Returns the CommaSeperatedEmployeeIDs of the entity's cached employee list, or an empty
        /// string when that list is null or empty.
        /// </summary>
        internal static async Task<string> GetEmployeeIDString(int impersonatedEntityID)
        {
            var impersonatedEntityList = await GetEmployeeIDObjectList(impersonatedEntityID);
            if (impersonatedEntityList != null && impersonatedEntityList.Any())
            {
                return impersonatedEntityList.CommaSeperatedEmployeeIDs;
            }
            return string.Empty;
        }

        /// <summary>
        /// Loads the entity's employee IDs with ByPassSecurity set and caches them under
        /// impempid-{id}. CheckSecurity also uses the list itself for approval matching.
        /// </summary>
        internal static async Task<oGetEntityESSEmployeeIDsList> GetEmployeeIDObjectList(int impersonatedEntityID)
        {
            var cacheKey = $"impempid-{impersonatedEntityID}";
            _impersonatedEntityIDCacheItemPolicy.AbsoluteExpiration = DateTime.Now.AddMinutes(20);
            var cache = System.Runtime.Caching.MemoryCache.Default;
            if (cache.Contains(cacheKey))
            {
                return (oGetEntityESSEmployeeIDsList)cache.Get(cacheKey);
            }

            var impersonatedEntity = await oGetEntityESSEmployeeIDsList.GetoGetEntityESSEmployeeIDsListAsync(new iGetEntityESSEmployeeIDs(impersonatedEntityID) { ByPassSecurity = true }, false);
            cache.Add(cacheKey, impersonatedEntity, _impersonatedEntityIDCacheItemPolicy);
            return impersonatedEntity;
        }

        internal static async Task<oGetEmployeeReportsToList> GetReportsToEmployeeList(int impersonatedVipUserID, string employeeIDs)
        {
            // The whole comma-separated ID string is part of the key, so the same user with a
            // different employee set gets its own entry.
            var cacheKey = $"userrepemp-{impersonatedVipUserID}.{employeeIDs}";
            userReportsToEmployeeCacheItemPolicy.AbsoluteExpiration = DateTime.Now.AddMinutes(20);
            var cache = System.Runtime.Caching.MemoryCache.Default;
            if (cache.Contains(cacheKey))
            {
                return (oGetEmployeeReportsToList)cache.Get(cacheKey);
            }

            var getReportsToEmployeeList = await oGetEmployeeReportsToList.GetoGetEmployeeReportsToListAsync(new iGetEmployeeReportsTo(employeeIDs, impersonatedVipUserID) { ByPassSecurity = true }, false);
            cache.Add(cacheKey, getReportsToEmployeeList, userReportsToEmployeeCacheItemPolicy);
            return getReportsToEmployeeList;
        }
    }
}
