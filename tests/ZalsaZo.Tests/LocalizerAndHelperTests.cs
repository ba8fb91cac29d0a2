/*
 * Calls APILocalizer, CookieClaims, ValidationUtils, BaseSecurityHelper and PropertyInfoUtils
 * directly, with rows seeded in VIPStore and a user placed on Csla's ApplicationContext and on
 * StaticAuth. Both of those hold the signed-in user outside the test instance, so the constructor
 * resets them along with the store. Each test signs in only if it needs a user. The validation
 * tests trace how rules from three rule list types are grouped by property and severity.
 */
using System.Linq;
using System.Security;
using System.Security.Claims;
using System.Security.Principal;
using Csla;
using VIP.Base.BaseBO.Common;
using VIP.Base.BaseBO.Security.Principle;
using VIP.Base.BaseBO.Workflow;
using VIP.Base.BaseCsla;
using VIP.Base.BaseCsla.Authentication;
using VIP.NavBarFrameworkUtils.Common;
using Xunit;
using ZalsaZo.API.Base;
using ZalsaZo.WebAPI.Base;
using ZalsaZo.WebAPI.Base.Helpers;
using ZalsaZo.WebAPI.Base.Utils;
using ZalsaZo.WebAPI.Base.Validation;

namespace ZalsaZo.Tests
{
    /// <summary>APILocalizer, CookieClaims, BaseSecurityHelper, ValidationUtils and PropertyInfoUtils, called as a host calls them.</summary>
    public class LocalizerAndHelperTests
    {
        /// <summary>
        /// LanguageTypeID used both for the seeded dictionary rows and for the signed-in user; only
        /// the match between the two matters here.
        /// </summary>
        private const int Afrikaans = 2;

        public LocalizerAndHelperTests()
        {
            VIPStore.Clear();
            ApplicationContext.User = null;
            StaticAuth.Identity = null;
        }

        /// <summary>
        /// Puts the same identity on both ApplicationContext.User and StaticAuth.Identity; a null
        /// language stands for a user with no language set.
        /// </summary>
        private static void SignIn(int? languageTypeID)
        {
            var identity = new VIPIdentity { VIPUserID = 7, GenEntityID = 100, Name = "user7", LanguageTypeID = languageTypeID };
            ApplicationContext.User = new GenericPrincipal(identity, new string[0]);
            StaticAuth.Identity = identity;
        }

        [Fact]
        public void APILocalizer_TranslatesCustomStringsFromTheUsersLanguageDictionary()
        {
            VIPStore.Add("LocalizationDictionaryView", new { LocalizationDictionaryViewID = 1, LanguageTypeID = Afrikaans, DefaultString = "Employee", TranslatedString = "Werknemer" });
            SignIn(Afrikaans);

            var localizer = new APILocalizer();

            // Employee has a dictionary row for the user's language and is translated; Salary has
            // none and falls back to the default text passed last.
            Assert.Equal("Werknemer", localizer.GetLocalised(CategoryType.Custom, "Web", "Employee", "Employee"));
            Assert.Equal("Salary", localizer.GetLocalised(CategoryType.Custom, "Web", "Salary", "Salary"));
            // The same key under the SwaggerStrings category is not read from this dictionary and
            // returns the default.
            Assert.Equal("Employee", localizer.GetLocalised(CategoryType.SwaggerStrings, "Web", "Employee", "Employee"));
        }

        [Theory]
        [InlineData(false, Afrikaans)]
        [InlineData(true, null)]
        public void APILocalizer_GivesTheDefaultTextWithoutASignedInUserOrLanguage(bool signedIn, int? languageTypeID)
        {
            VIPStore.Add("LocalizationDictionaryView", new { LocalizationDictionaryViewID = 1, LanguageTypeID = Afrikaans, DefaultString = "Employee", TranslatedString = "Werknemer" });
            if (signedIn) SignIn(languageTypeID);

            Assert.Equal("Employee", new APILocalizer().GetLocalised(CategoryType.Custom, "Web", "Employee", "Employee"));
        }

        [Fact]
        public void CookieClaims_ReadsTheSignInClaims_AndAMissingClaimIsAnInvalidToken()
        {
            var identity = new VIPIdentity { VIPUserID = 7, GenEntityID = 100, SecurityProfileID = 3, Name = "user7" };
            // impersonatedEmployeeID is 55 and tokenID is null. No impersonated entity is passed,
            // so the impersonated entity claim is expected to carry the identity's GenEntityID,
            // 100.
            var principal = new ClaimsPrincipal(new ClaimsIdentity(CookieClaims.Claims(identity, 55, null, languageTypeID: Afrikaans).ToList()));

            // GetProperty hands back the claim as a number, while FindClaim hands back the raw
            // string.
            Assert.Equal(7, CookieClaims.GetProperty(principal, "http://www.sage.com/identity/vipuserid"));
            Assert.Equal("100", principal.FindClaim("http://www.sage.com/identity/impersonatedentityid"));
            Assert.Equal(55, principal.FindFirstValue<int>("http://www.sage.com/identity/impersonatedemployeeid"));
            // FindFirstValue with a default returns that default for a missing claim, whereas
            // GetProperty throws a SecurityException for the same claim.
            Assert.Equal(-1, principal.FindFirstValue("http://www.sage.com/identity/missing", -1));
            var error = Assert.Throws<SecurityException>(() => CookieClaims.GetProperty(principal, "http://www.sage.com/identity/missing"));
            Assert.Equal("Invalid token.", error.Message);
        }

        [Fact]
        public void ValidationUtils_ConvertRules_GroupsPerPropertyWithoutRepeatsPerSeverity()
        {
            // Five rules are traced here. Name/Error/Required appears twice with different
            // friendly names and collapses to one. The Warning and Success rules for Name land in
            // their own collections, and Age forms a second group.
            var rules = new BusinessRuleList
            {
                new BusinessRule { PropertyName = "Name", PropertyFriendlyName = "Name", Severity = RuleSeverity.Error, Message = "Required" },
                new BusinessRule { PropertyName = "Age", PropertyFriendlyName = "Age", Severity = RuleSeverity.Warning, Message = "Too high" },
                new BusinessRule { PropertyName = "Name", PropertyFriendlyName = "Full name", Severity = RuleSeverity.Error, Message = "Required" },
                new BusinessRule { PropertyName = "Name", PropertyFriendlyName = "Name", Severity = RuleSeverity.Warning, Message = "Required" },
                new BusinessRule { PropertyName = "Name", PropertyFriendlyName = "Name", Severity = RuleSeverity.Success, Message = "Checked" },
            };

            var groups = ValidationUtils.ConvertRules(rules);

            // Groups keep the order in which each property first appears.
            Assert.Equal(new[] { "Name", "Age" }, groups.Select(g => g.PropertyName));
            var name = groups[0];
            Assert.Equal(new[] { "Required" }, name.ErrorRulesCollection.Select(r => r.Message));
            Assert.Equal(new[] { "Required" }, name.WarningRulesCollection.Select(r => r.Message));
            Assert.Equal(new[] { "Checked" }, name.SuccessRulesCollection.Select(r => r.Message));
            Assert.Equal(new[] { "Too high" }, groups[1].WarningRulesCollection.Select(r => r.Message));
            // A null list yields an empty result instead of throwing.
            Assert.Empty(ValidationUtils.ConvertRules((BusinessRuleList)null));
        }

        [Fact]
        public void ValidationUtils_ConvertRules_ReadsTheBrokenRulesOfBusinessObjects()
        {
            // Severities map across list types. Csla Information and AllBrokenRule's OtherSuccess
            // both land in SuccessRulesCollection, and Error and Warning land in their like-named
            // collections.
            var csla = new Csla.Validation.BrokenRulesCollection
            {
                new Csla.Validation.BrokenRule { Property = "Code", PropertyFriendlyName = "Code", Description = "Code is required.", Severity = Csla.Validation.RuleSeverity.Error },
                new Csla.Validation.BrokenRule { Property = "Code", PropertyFriendlyName = "Code", Description = "Code was trimmed.", Severity = Csla.Validation.RuleSeverity.Information },
            };
            var vip = new AllBrokenRules
            {
                new AllBrokenRule { PropertyName = "Code", PropertyFriendlyName = "Code", Description = "Code is long.", ErrorType = AllBrokenRule.ErrorTypeValues.Warning },
                new AllBrokenRule { PropertyName = "Code", PropertyFriendlyName = "Code", Description = "Code was trimmed.", ErrorType = AllBrokenRule.ErrorTypeValues.OtherSuccess },
            };

            var fromCsla = ValidationUtils.ConvertRules(csla).Single();
            var fromVip = ValidationUtils.ConvertRules(vip).Single();

            Assert.Equal("Code is required.", fromCsla.ErrorRulesCollection.Single().Message);
            Assert.Equal("Code was trimmed.", fromCsla.SuccessRulesCollection.Single().Message);
            Assert.Equal("Code is long.", fromVip.WarningRulesCollection.Single().Message);
            Assert.Equal("Code was trimmed.", fromVip.SuccessRulesCollection.Single().Message);
        }

        [Fact]
        public void ValidationUtils_ConvertSimpleRules_KeepsTheFirstMessagePerProperty()
        {
            // Name has a Warning before an Error; the simple form keeps only the first, Required,
            // regardless of severity, giving one entry per property in first-seen order.
            var rules = new BusinessRuleList
            {
                new BusinessRule { PropertyName = "Name", PropertyFriendlyName = "Name", Severity = RuleSeverity.Warning, Message = "Required" },
                new BusinessRule { PropertyName = "Name", PropertyFriendlyName = "Name", Severity = RuleSeverity.Error, Message = "Too long" },
                new BusinessRule { PropertyName = "Age", PropertyFriendlyName = "Age", Severity = RuleSeverity.Error, Message = "Too high" },
            };

            var simple = ValidationUtils.ConvertSimpleRules(rules);

            Assert.Equal(new[] { "Name: Required", "Age: Too high" }, simple.Select(s => s.PropertyName + ": " + s.Message));
        }

        [Fact]
        public async System.Threading.Tasks.Task BaseSecurityHelper_GetEmployeeWorkflowAccess_ReadsTheUsersFlagForAReportingEmployee()
        {
            // Numbers of their own: the helper caches the lookups for 20 minutes.
            const int user = 9101, entity = 9102, manager = 9103, employee = 9104;
            // The entity's ESS employee row makes manager the signed-in user's employee. The
            // reports-to row links that manager to employee with one int flag and one bool flag.
            VIPStore.Add("oGetEntityESSEmployeeIDs", new { GenEntityID = entity, EmployeeID = manager });
            VIPStore.Add("oGetEmployeeReportsTo", new { VIPUserID = user, ReportsToEmployeeID = manager, EmployeeID = employee, TrainingWorkflowItem = (int)WorkflowConst.eWorkflowAccess.Edit, ViewPayslip = true });

            // An int column yields its value, here Edit.
            Assert.Equal((int)WorkflowConst.eWorkflowAccess.Edit, await BaseSecurityHelper.GetEmployeeWorkflowAccess(user, entity, employee, "TrainingWorkflowItem"));
            // A true bool column yields 1.
            Assert.Equal(1, await BaseSecurityHelper.GetEmployeeWorkflowAccess(user, entity, employee, "ViewPayslip"));
            // A column absent from the row, an employee who does not report to the manager, and a
            // lower-cased column name each give NoAccess.
            Assert.Equal((int)WorkflowConst.eWorkflowAccess.NoAccess, await BaseSecurityHelper.GetEmployeeWorkflowAccess(user, entity, employee, "ViewReports"));
            Assert.Equal((int)WorkflowConst.eWorkflowAccess.NoAccess, await BaseSecurityHelper.GetEmployeeWorkflowAccess(user, entity, employee + 1, "TrainingWorkflowItem"));
            Assert.Equal((int)WorkflowConst.eWorkflowAccess.NoAccess, await BaseSecurityHelper.GetEmployeeWorkflowAccess(user, entity, employee, "viewpayslip"));
        }

        [Theory]
        [InlineData(PropertyAccess.None, Sage.Base.WebAPI.Base.Models.PropertyAccess.None)]
        [InlineData(PropertyAccess.Read, Sage.Base.WebAPI.Base.Models.PropertyAccess.Read)]
        [InlineData(PropertyAccess.ReadWrite, Sage.Base.WebAPI.Base.Models.PropertyAccess.ReadWrite)]
        public void PropertyInfoUtils_GetPropertyAccess_MapsEachAccessLevel(PropertyAccess access, Sage.Base.WebAPI.Base.Models.PropertyAccess expected)
        {
            // Each access level maps to the like-named level of the model enum.
            Assert.Equal(expected, PropertyInfoUtils.GetPropertyAccess(access));
        }
    }
}
