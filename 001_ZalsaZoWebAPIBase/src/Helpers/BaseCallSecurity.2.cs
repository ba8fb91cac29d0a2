/*
 * Answers security questions for calls made under an impersonated entity and user by checking
 * reports-to rows and access flags loaded through the business-object lists and commands.
 * CheckSecurity drives the main path: it loads the entity's employee IDs as a comma-separated
 * string, then the reports-to rows for the impersonated user over those IDs, and then tests each
 * row's flag for the filter's call type through CanView. Lookup results are held in the
 * process-wide MemoryCache.Default for 20 minutes under keys built from the arguments. Claim
 * access is instead held in a locked dictionary that is replaced as a whole every 20 minutes.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http.Routing;
using filters = System.Web.Http.Filters;
using System.Collections.Specialized;
using ZalsaZo.API.Content;
using ZalsaZo.API.Employee;
using ZalsaZo.API.Workflow;
using ZalsaZo.WebAPI.Base.ApiRequestHelpers;
using ZalsaZo.WebAPI.Base.Models;
using VIP.Base.Si.Base;
using VIP.Base.BaseCsla;
using VIP.Base.BaseCsla.Authentication;
using VIP.Base.BaseBO.Workflow;
using VIP.BaseFrameworkUtilities;
using VIP.BaseFrameworkUtilities.Utilities;
using VIP.BaseLocalization.BaseCSSL;
using VIP.BaseInterfaces;
using System.Runtime.Caching;
using System.Globalization;
using ZalsaZo.WebAPI.Base.Filters;
using Sage.Base.WebAPI.Security;
using Sage.Base.WebAPI.Claims;
using ZalsaZo.API.Security;

namespace ZalsaZo.WebAPI.Base.Helpers
{
    /// <summary>
    /// Keeps no per-request state, so every cached answer is shared by all requests in the process
    /// that build the same key.
    /// </summary>
    internal static class BaseCallSecurity
    {
        /// <summary>
        /// Each policy below has its AbsoluteExpiration reset just before its cache is used, so
        /// each entry expires 20 minutes after the call that added it.
        /// </summary>
        private static CacheItemPolicy _entityParentEntityCacheItemPolicy = new CacheItemPolicy();

        private static CacheItemPolicy _canViewEmployeeRuleCacheItemPolicy = new CacheItemPolicy();

        private static CacheItemPolicy _accessEntityReportsToImpersonatedEntityCacheItemPolicy = new CacheItemPolicy();

        #region AccessEmployeeClaims cache

        /// <summary>
        /// Holds claim access answers. The whole dictionary is dropped and rebuilt once it is more
        /// than 20 minutes old, rather than expiring entry by entry.
        /// </summary>
        private static DateTime? _accessEmployeeClaimsLastCleared = null;
        private static object _accessEmployeeClaimsObjectLock = new object();
        private static HybridDictionary _accessEmployeeClaimsCacheList = null;


        #endregion

        #region Employee ID cache

        private static DateTime? _employeeIDCacheListLastCleared = null;
        private static object _employeeIDCacheListyObjectLock = new object();
        private static HybridDictionary _employeeIDCacheList = null;

        #endregion

        /// <summary>
        /// AllowAllCalls returns false at once. An entity with no employee IDs is decided by call
        /// type alone. Otherwise the reports-to rows are scanned for one that matches the target
        /// employee and carries the right flag, or for Performance, the right match rule set by the
        /// filter.
        /// </summary>
        internal static async Task<bool> CheckSecurity(
            int impersonatedEmployeeID,
            int impersonatedEntityID,
            int impersonatedVipUserID,
            int? actionOnEmployeeID,
            filters.ActionFilterAttribute ActionFilter
            )
        {
            // The filter must be a SecurityBaseActionFilter; the cast throws for any other filter.
            var callSecurityType = ((SecurityBaseActionFilter)ActionFilter).SecurityCallType;

            if (callSecurityType == SecurityCommon.CallSecurityType.AllowAllCalls) //allow all calls
                return false;
            bool canViewEmployeeRule = false;

            var commaSeperatedEmployeeIDs = await GetEmployeeIDString(impersonatedEntityID).ConfigureAwait(false);

            // An empty string means the impersonated entity has no employee IDs, so there are no
            // reports-to rows to scan.
            if (string.IsNullOrEmpty(commaSeperatedEmployeeIDs))
            {
                if (callSecurityType == SecurityCommon.CallSecurityType.ApproveRequest)
                {
                    return true;
                }

                if (callSecurityType == SecurityCommon.CallSecurityType.ViewReports)
                {
                    return await CanViewEmployeeRule(actionOnEmployeeID, impersonatedEntityID, impersonatedVipUserID).ConfigureAwait(false);
                }
                else
                {
                    return false;
                }
            }

            //Detailed check (has reportsto record)

            if (callSecurityType != SecurityCommon.CallSecurityType.ApproveRequest)
            {
                // ApproveRequest skips the per-employee rule and counts as passing it; every other
                // type must pass CanViewEmployeeRule before the rows are read.
                canViewEmployeeRule = await CanViewEmployeeRule(actionOnEmployeeID, impersonatedEntityID, impersonatedVipUserID).ConfigureAwait(false);
            }
            else
            {
                canViewEmployeeRule = true;
            }

            // ViewReports is decided by the rule alone and never reaches the row scan.
            if (callSecurityType == SecurityCommon.CallSecurityType.ViewReports)
            {
                return canViewEmployeeRule;
            }
            
            if (!canViewEmployeeRule && callSecurityType != SecurityCommon.CallSecurityType.ApproveRequest)
            {
                return false;
            }

            // The lookup is keyed on the user and the full ID string, so the same user over a
            // different entity gets its own cache entry.
            var list = await GetReportsToEmployeeList(impersonatedVipUserID, commaSeperatedEmployeeIDs).ConfigureAwait(false);

            if(list == null)
            {
                return false;
            }

            oGetEntityESSEmployeeIDsList employeeIDList = null;
            

            //employee check (has reportsto record)
            int idToCheck =  actionOnEmployeeID.HasValidValue() ? actionOnEmployeeID.Value : impersonatedEmployeeID;

            //Will not have employeeId if beyond employee level
            if (callSecurityType == SecurityCommon.CallSecurityType.ApproveRequest)
            {
                idToCheck = impersonatedEmployeeID;
                // With no usable impersonated employee, the entity's own employee list is loaded
                // so that a row for any of those employees counts as a match below.
                if (!impersonatedEmployeeID.HasValidValue())
                {
                    employeeIDList = await GetEmployeeIDObjectList(impersonatedEntityID).ConfigureAwait(false);
                }
                
            }
            
            foreach (var emp in list)
            {
   
                // A row matches on the target ID or, when the entity list was loaded, on any
                // employee in that list.
                bool idMatches = emp.EmployeeID == idToCheck;
                //has employeeId from employee action
                if (employeeIDList != null && employeeIDList.Any())
                {
                    foreach (var employee in employeeIDList)
                    {
                        if(employee.EmployeeID == emp.EmployeeID)
                        {
                            idMatches = true;
                            break;
                        }
                    }
                    
                }

                //check for entity - employee
                //there is no employee id for customer level call, instead use the check for only impersonation entity later
                if (idMatches && callSecurityType == SecurityCommon.CallSecurityType.ProtectedAccountDetails)
                {
                    return true;
                }

                // A Performance filter with CheckImpersonations needs a row that does not match
                // the target. Without it, the row must match. In both cases CanView must hold, and
                // a filter of another type grants nothing.
                if (callSecurityType == SecurityCommon.CallSecurityType.Performance)
                {
                    var securityFilter = ActionFilter as PerformanceContractSecurityFilter;
                    if (securityFilter != null)
                    {
                        if (securityFilter.CheckImpersonations && !idMatches
                            && CanView(emp, ActionFilter))
                            return true;
                        if (!securityFilter.CheckImpersonations && idMatches && CanView(emp, ActionFilter))
                            return true;
                    }
                }
                else
                {
                    // Rows that do not match the target are skipped, so the flag is read only on
                    // the target's own row.
                    if (!idMatches && callSecurityType != SecurityCommon.CallSecurityType.ViewReports) continue;
                    if (CanView(emp, ActionFilter)) return true;
                }
                
            }

            return false;
        }

        /// <summary>
        /// Grants access when one of the reports-to rows for the impersonated entity's employees is
        /// on the acted-on entity itself, or on that entity's parent.
        /// </summary>
        internal static async Task<bool> CheckImpersonationEntitySecurity(
            int impersonatedEmployeeID,
            int impersonatedEntityID,
            int impersonatedVipUserID,
            int? actionOnEntityID)
        {
            var commaSeperatedEmployeeIDs = await GetEmployeeIDString(impersonatedEntityID).ConfigureAwait(false);

            if (string.IsNullOrEmpty(commaSeperatedEmployeeIDs))
            {
                return false;
            }

            //Detailed check

            var list = await GetReportsToEmployeeList(impersonatedVipUserID, commaSeperatedEmployeeIDs).ConfigureAwait(false);

            if (list == null)
            {
                return false;
            }



            // Without a usable target entity there is nothing to compare the rows against.
            if (!actionOnEntityID.HasValidValue())
            {
                return false;
            }

            foreach (var emp in list)
            {
                if (emp.GenEntityID == actionOnEntityID)
                {
                    return true;
                }
            }

            // Maybe Entity is at lower level than account, i.e. education / contact etc api calls
            int? parentEntityID = await getEntityParentEntityID(actionOnEntityID, impersonatedEntityID, impersonatedVipUserID).ConfigureAwait(false);

            if (!parentEntityID.HasValidValue())
            {
                return false;
            }

            foreach (var emp in list)
            {
                if (emp.GenEntityID == parentEntityID)
                {
                    return true;
                }
            }
            
            return false;

        }

        /// <summary>
        /// Grants access only when the acted-on employee appears directly in the impersonated
        /// user's reports-to rows for the entity's employees.
        /// </summary>
        internal static async Task<bool> CheckImpersonationEmployeeSecurity(
            int actionOnEmployeeID,
            int impersonatedEntityID, 
            int impersonatedVipUserID)
        {
            var commaSeperatedEmployeeIDs = await GetEmployeeIDString(impersonatedEntityID).ConfigureAwait(false);

            if (String.IsNullOrEmpty(commaSeperatedEmployeeIDs))
            {
                return false;
            }

            //Detailed check

            var list = await GetReportsToEmployeeList(impersonatedVipUserID, commaSeperatedEmployeeIDs).ConfigureAwait(false);

            if (list == null)
            {
                return false;
            }


            foreach (var emp in list)
            {
                if (emp.EmployeeID == actionOnEmployeeID)
                {
                    return true;
                }
            }

           
            return false;

        }

        /// <summary>
        /// Returns the parent of an entity, with both found and not-found results cached. For
        /// example, entity 15 under impersonated entity 3 and user 9 uses key
        /// "entparentent-15.3.9".
        /// </summary>
        internal static async Task<int?> getEntityParentEntityID(int? actionOnEntityID, int impersonatedEntityID, int impersonatedVipUserID)
        {
            if (!actionOnEntityID.HasValue )
            {
                return null;
            }

            string key = string.Format(CultureInfo.InvariantCulture, "entparentent-{0}.{1}.{2}", actionOnEntityID, impersonatedEntityID, impersonatedVipUserID);
            _entityParentEntityCacheItemPolicy.AbsoluteExpiration = DateTime.Now.AddMinutes(20);

            var entityParentEntityCache = MemoryCache.Default;

            // A cached -1 marks "no parent". It is read back as null, as is any value that does
            // not parse as an int.
            if (entityParentEntityCache.Contains(key))
            {
                object keyValue = entityParentEntityCache.Get(key);

                if (keyValue == null)
                {
                    return null;
                }

                int iKeyValue = -1;
                Int32.TryParse(keyValue.ToString(), out iKeyValue);

                if (iKeyValue == -1)
                {
                    return null;
                }
                else
                {
                    return iKeyValue;
                }

            }

            var hasAccessToEmployee = new iGetEntityParentEntityID
            {
                GenEntityID = actionOnEntityID.Value,
            };

            var accessList = await oGetEntityParentEntityIDList.GetoGetEntityParentEntityIDListAsync(hasAccessToEmployee, false).ConfigureAwait(false);

            // An empty list or a first row with no GenEntityID is cached as -1, so the next call
            // does not query again for 20 minutes.
            if (accessList == null || accessList.Count == 0 || (accessList.Count > 0 && !accessList.First().GenEntityID.HasValue))
            {
                entityParentEntityCache.Add(key, -1, _entityParentEntityCacheItemPolicy);
                return null;
            }

            if (accessList.Any())
            {
                // Only the first row is used; any further rows are ignored.
                entityParentEntityCache.Add(key, accessList.First().GenEntityID, _entityParentEntityCacheItemPolicy);
                return accessList.First().GenEntityID;
            }

            entityParentEntityCache.Add(key, -1, _entityParentEntityCacheItemPolicy);
            return null;
        }

        /// <summary>
        /// Decides whether the impersonated entity and user may see one employee under the security
        /// view. With no employee given, the rule passes.
        /// </summary>
        internal static async Task<bool> CanViewEmployeeRule(int? actionOnEmployeeID, int impersonatedEntityID, int impersonatedVipUserID)
        {
            if (!actionOnEmployeeID.HasValue)
            {
                return true;
            }

            string cacheKey = string.Format(CultureInfo.InvariantCulture, "canviewEmpRule-{0}.{1}.{2}", actionOnEmployeeID, impersonatedEntityID, impersonatedVipUserID);
            _canViewEmployeeRuleCacheItemPolicy.AbsoluteExpiration = DateTime.Now.AddMinutes(20);

            var canViewEmployeeRuleCache = MemoryCache.Default;

            // The cached value is the stored bool, and false answers are cached too.
            if (canViewEmployeeRuleCache.Contains(cacheKey))
            {
                return (bool)canViewEmployeeRuleCache.Get(cacheKey);
            }

            var hasAccessToEmployee = new iHasAccessToEmployee
            {
                EmployeeID = actionOnEmployeeID.Value,
                ImpersonatedGenEntityID = impersonatedEntityID,
                ImpersonatedVIPUserID = impersonatedVipUserID
            };

            // The query is filtered by the SQL from StaticAuth.GetSecurityView().
            hasAccessToEmployee.CustomSqlList.Add(new CustomSQL(StaticAuth.GetSecurityView()));
            hasAccessToEmployee.ByPassSecurity = true; // overrule security - otherwise it would be recursive.

            var accessList = await oHasAccessToEmployeeList.GetoHasAccessToEmployeeListAsync(hasAccessToEmployee, false).ConfigureAwait(false);

            if (accessList == null || accessList.Count == 0)
            {
                canViewEmployeeRuleCache.Add(cacheKey, false, _canViewEmployeeRuleCacheItemPolicy);
                return false;
            }

            // Access is read from the first row's RecordCount. Any count above zero grants it, so
            // a count of 3 gives true and 0 gives false.
            canViewEmployeeRuleCache.Add(cacheKey, accessList[0].RecordCount > 0, _canViewEmployeeRuleCacheItemPolicy);

            return (accessList[0].RecordCount > 0);
        }        

        /// <summary>
        /// Asks the command whether the entity reports to the impersonated entity, caching the
        /// answer for 20 minutes under "reportstoentimp-{impersonated}.{entity}".
        /// </summary>
        public static async Task<bool> AccessEntityReportsToImpersonatedEntity(int impersonatedGenEntityID, int genEntityID)
        {
            string cacheKey = string.Format(CultureInfo.InvariantCulture, "reportstoentimp-{0}.{1}", impersonatedGenEntityID, genEntityID);
            _accessEntityReportsToImpersonatedEntityCacheItemPolicy.AbsoluteExpiration = DateTime.Now.AddMinutes(20);

            var accessEntityReportsToImpersonatedEntityCache = MemoryCache.Default;

            if (accessEntityReportsToImpersonatedEntityCache.Contains(cacheKey))
            {
                return (bool)accessEntityReportsToImpersonatedEntityCache.Get(cacheKey);
            }

            var input = new iAccessEntityReportsToImpersonatedEntity(impersonatedGenEntityID, genEntityID);

            var access = await AccessEntityReportsToImpersonatedEntityCommand.CallAccessEntityReportsToImpersonatedEntityCommandAsync(input).ConfigureAwait(false);

            // A result with no CanAccessEntity value counts as no access and is cached as false.
            var value = access.CanAccessEntity.HasValue ? access.CanAccessEntity.Value : false;

            accessEntityReportsToImpersonatedEntityCache.Add(cacheKey, value, _accessEntityReportsToImpersonatedEntityCacheItemPolicy);

            return value;
        }

        public static async Task<bool> AccessEmployeeClaims(int impersonatedEmployeeID, int employeeID, int claimID, int groupedClaimID)
        {
            string key = impersonatedEmployeeID + "." + employeeID + "." + claimID + "." + groupedClaimID;

            // The lock covers only the dictionary, because C# does not allow an await inside a
            // lock. While the command runs, other callers may query the same key.
            lock (_accessEmployeeClaimsObjectLock)
            {
                //store every 20 minutes
                if (_accessEmployeeClaimsCacheList == null || _accessEmployeeClaimsCacheList == null || (DateTime.Now - _accessEmployeeClaimsLastCleared.Value).TotalMinutes > 20)
                {
                    // Replacing the dictionary, not clearing it, drops every cached claim answer
                    // at once.
                    _accessEmployeeClaimsCacheList = new System.Collections.Specialized.HybridDictionary();
                    _accessEmployeeClaimsLastCleared = DateTime.Now;

                }
                if (_accessEmployeeClaimsCacheList.Contains(key))
                {
                    return (bool)_accessEmployeeClaimsCacheList[key];
                }

            }

            var input = new iClaimSecurityAccess(impersonatedEmployeeID, employeeID, claimID, groupedClaimID);

            // Runs outside the lock, so two callers may query the same key at once.
            var access = await ClaimSecurityAccessCommand.CallClaimSecurityAccessCommandAsync(input).ConfigureAwait(false);

            var hasAccess = access.HasAccess.HasValue ? access.HasAccess.Value : false;
            // Writes through the indexer, so a second caller storing the same key overwrites the
            // entry instead of throwing.
            lock (_accessEmployeeClaimsObjectLock)
            {
                _accessEmployeeClaimsCacheList[key] = hasAccess;
            }
            return hasAccess;

        }

        #region private methods

        /// <summary>
        /// Maps the filter's call type to the permission flag on one reports-to row. Any type not
        /// listed, and ProtectedAccountDetails, falls through to false.
        /// </summary>
        private static bool CanView(oGetEmployeeReportsTo employee, filters.ActionFilterAttribute ActionFilter)
        {
            switch (((SecurityBaseActionFilter)ActionFilter).SecurityCallType)
            {
                case SecurityCommon.CallSecurityType.BankAccountChange:
                    // The bank and plain basic-info types need the int flag to be exactly 1, while
                    // the Term types accept any nonzero value.
                    return employee.CreateBankDetailWorkflowItem == 1;
                case SecurityCommon.CallSecurityType.TermBasicInfoChange:
                    return employee.CreateBasicInfoWorkflowItem != 0;
                case SecurityCommon.CallSecurityType.BasicInfoChange:
                    return employee.CreateBasicInfoWorkflowItem == 1;
                case SecurityCommon.CallSecurityType.TermProtectedAccountDetails:
                    return employee.CreateBasicInfoWorkflowItem != 0;
                case SecurityCommon.CallSecurityType.ClaimsChange:
                    return employee.CreateClaimsWorkflowItem == true;
                case SecurityCommon.CallSecurityType.ApproveRequest:
                    return employee.ApproveWorkflowItem == true;
                case SecurityCommon.CallSecurityType.LeaveRequest:
                    return employee.CreateLeaveWorkflowItem == true;
                case SecurityCommon.CallSecurityType.OtherChange:
                    return employee.CreateOtherWorkflowItem == true;
                case SecurityCommon.CallSecurityType.ViewPayslip:
                    return employee.ViewPayslip == true;
                case SecurityCommon.CallSecurityType.ViewReports:
                    return employee.ViewReports == true;
                case SecurityCommon.CallSecurityType.ViewTaxCertificates:
                    return employee.ViewTaxCertificates == true;
                case SecurityCommon.CallSecurityType.ProtectedAccountDetails:
                    break;
                case SecurityCommon.CallSecurityType.DirectReportsToPasswowrd:
                    return employee.ChangeDirectReportsToPassword == true;
                case SecurityCommon.CallSecurityType.CreateDirectReportsToAccount:
                    return employee.CreateDirectReportsToUserAccounts == true;
                case SecurityCommon.CallSecurityType.BeneficiaryChange:
                    return employee.CreateBeneficiaryWorkflowItem == true;
                case SecurityCommon.CallSecurityType.TrainingChange:
                case SecurityCommon.CallSecurityType.QualificationChange:
                    // Training and qualification rows are judged against the access level required
                    // by the filter's concrete type. A filter of neither type yields false.
                    if (ActionFilter is TrainingSecurityFilter)
                    {
                        return CanViewWorkflowAccess((WorkflowConst.eWorkflowAccess)employee.TrainingWorkflowItem.Value, ((TrainingSecurityFilter)ActionFilter).Access);
                    } else if (ActionFilter is QualificationSecurityFilter)
                    {
                        return CanViewWorkflowAccess((WorkflowConst.eWorkflowAccess)employee.QualificationWorkflowItem.Value, ((QualificationSecurityFilter)ActionFilter).Access);
                    }
                    break;
                case SecurityCommon.CallSecurityType.Performance:
                    // The Performance type requires the filter to be a
                    // PerformanceContractSecurityFilter; the cast throws otherwise.
                    return CanViewWorkflowAccess((WorkflowConst.eWorkflowAccess)employee.PerformanceContracts.Value, ((PerformanceContractSecurityFilter)ActionFilter).Access);
                case SecurityCommon.CallSecurityType.PerformanceReview:
                    return employee.PerformanceReview == true;
                case SecurityCommon.CallSecurityType.BondsChange:
                    return employee.DriversLicenseWorkflowItem == true;

                
            }

            return false;
        }


        /// <summary>
        /// Compares the row's workflow level with the level the filter asks for. A row at None
        /// never passes. A filter asking for None accepts any other row level. Edit accepts any row
        /// level numerically above None. Final needs Final on the row. Any other requested level is
        /// refused.
        /// </summary>
        private static bool CanViewWorkflowAccess(WorkflowConst.eWorkflowAccess WorkflowAccess, WorkflowConst.eWorkflowAccess FilterAccess)
        {
            if (WorkflowAccess == WorkflowConst.eWorkflowAccess.None)
                return false;
            else if (FilterAccess == WorkflowConst.eWorkflowAccess.None)
                return true;
            else if (FilterAccess == WorkflowConst.eWorkflowAccess.Edit)
                return (int)WorkflowAccess > (int)WorkflowConst.eWorkflowAccess.None;
            else if (FilterAccess == WorkflowConst.eWorkflowAccess.Final)
                return WorkflowAccess == WorkflowConst.eWorkflowAccess.Final;
            return false;
        }



        /// <summary>
        /// Returns the list's CommaSeperatedEmployeeIDs text. A null or empty list gives
        /// string.Empty, which CheckSecurity reads as an entity with no employees.
        /// </summary>
        internal static async Task<string> GetEmployeeIDString(int impersonatedEntityID)
        {

            var objectList = await GetEmployeeIDObjectList(impersonatedEntityID).ConfigureAwait(false);

            if(objectList != null && objectList.Any())
            {
                return objectList.CommaSeperatedEmployeeIDs;
            }

            return string.Empty;

            
        }

        /// <summary>
        /// Loads the entity's employee IDs with security bypassed and caches them under
        /// "impempid-{entity}", for example "impempid-5".
        /// </summary>
        internal static async Task<oGetEntityESSEmployeeIDsList> GetEmployeeIDObjectList(int impersonatedEntityID)
        {
            string cacheKey = string.Format(CultureInfo.InvariantCulture, "impempid-{0}", impersonatedEntityID);


            _impersonatedEntityIDCacheItemPolicy.AbsoluteExpiration = DateTime.Now.AddMinutes(20);

            var employeeIDCache = MemoryCache.Default;

            if (employeeIDCache.Contains(cacheKey))
            {
                return (oGetEntityESSEmployeeIDsList)employeeIDCache.Get(cacheKey);
            }

            var input = new iGetEntityESSEmployeeIDs(impersonatedEntityID);
            input.ByPassSecurity = true;

            var employeeIDList = await oGetEntityESSEmployeeIDsList.GetoGetEntityESSEmployeeIDsListAsync(input, false).ConfigureAwait(false);

            // A null result is not cached, so the next call queries again.
            if (employeeIDList != null)
            {
                employeeIDCache.Add(cacheKey, employeeIDList, _impersonatedEntityIDCacheItemPolicy);
            }

            return employeeIDList;
        }

        /// <summary>
        /// The expiry policy for the employee ID cache, set to 20 minutes before each lookup.
        /// </summary>
        private static CacheItemPolicy _impersonatedEntityIDCacheItemPolicy = new CacheItemPolicy();

        /// <summary>
        /// Loads the reports-to rows for the impersonated user over the given employee IDs, with
        /// security bypassed. The raw ID string is part of the cache key, so "1,2" and "2,1" are
        /// cached separately.
        /// </summary>
        internal static async Task<oGetEmployeeReportsToList> GetReportsToEmployeeList(int impersonatedVipUserID, string employeeIDs)
        {
            string cacheKey = string.Format(CultureInfo.InvariantCulture, "userrepemp-{0}.{1}", impersonatedVipUserID, employeeIDs);

            userReportsToEmployeeCacheItemPolicy.AbsoluteExpiration = DateTime.Now.AddMinutes(20);

            var reportsToEmployeeCache = MemoryCache.Default;

            if (reportsToEmployeeCache.Contains(cacheKey))
            {
                return (oGetEmployeeReportsToList)reportsToEmployeeCache.Get(cacheKey);
            }


            var getEmployeeReportsTo = new iGetEmployeeReportsTo(employeeIDs, impersonatedVipUserID)
            {
                ByPassSecurity = true
            };
            
            var list = await oGetEmployeeReportsToList.GetoGetEmployeeReportsToListAsync(getEmployeeReportsTo, false).ConfigureAwait(false);

            // Only non-null lists are cached; a null is returned to the caller and queried again
            // next time.
            if (list != null)
            {
                reportsToEmployeeCache.Add(cacheKey, list, userReportsToEmployeeCacheItemPolicy);
            }

            return list;
        }

        /// <summary>
        /// The expiry policy for the reports-to cache, set to 20 minutes before each lookup.
        /// </summary>
        private static CacheItemPolicy userReportsToEmployeeCacheItemPolicy = new CacheItemPolicy();

        #endregion

    }
}
