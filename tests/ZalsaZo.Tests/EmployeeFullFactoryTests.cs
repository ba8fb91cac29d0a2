/*
 * Checks the employee read factory against the VIPStore, which the constructor empties before each
 * test. StoreEmployee seeds one employee together with each related table that the factory's
 * expected output draws on. Every plain lookup table gets id 1 and its own name upper-cased as its
 * code, so a returned code shows which table it came from. Tests call GetFullEmployee with
 * employee, company and company-rule codes, and the GetFullEmployeeWith variants with a code, an
 * employee id or an ID number. They then read fields and lists from the returned JObject, or check
 * that a failure result carries no data.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using VIP.Base.BaseCsla;
using Xunit;
using ZalsaZo.DalmeNia.Base.Factories;

namespace ZalsaZo.Tests
{
    public class EmployeeFullFactoryTests
    {
        public EmployeeFullFactoryTests()
        {
            VIPStore.Clear();
        }

        /// <summary>One stored employee (EF01 in company EFC, company rule EFCR) with every part the factory reads.</summary>
        private static void StoreEmployee(string lastName = "Mokoena")
        {
            VIPStore.Add("Company", new { CompanyID = 1, CompanyCode = "EFC" });
            VIPStore.Add("CompanyRule", new { CompanyRuleID = 1, CompanyID = 1, CompanyRuleCode = "EFCR" });
            // lastName is a parameter so that one test can store a quote and a backslash and check
            // they come back unchanged.
            VIPStore.Add("GenEntity", new { GenEntityID = 1, EntityCode = "ENT1", FirstName = "Thandi", LastName = lastName, IDNumber = "8001015009087", TitleTypeID = 1, LanguageTypeID = 1 });
            VIPStore.Add("Employee", new { EmployeeID = 1, EmployeeCode = "EF01", CompanyID = 1, GenEntityID = 1, GenEntityTypeID = 1, GenEntitySubTypeID = 1, JobGradeID = 1, UIFStatusID = 1, DateEngaged = new DateTime(2020, 3, 1) });
            VIPStore.Add("EmployeeRule", new { EmployeeRuleID = 1, EmployeeID = 1, CompanyRuleID = 1, TaxBranchID = 1, AnnualSalary = 120000m });
            VIPStore.Add("EmployeeLeavePolicy", new { EmployeeLeavePolicyID = 1, EmployeeRuleID = 1, LeavePolicyID = 1, EffectiveDate = new DateTime(2020, 3, 1) });
            VIPStore.Add("EmployeeUIF", new { EmployeeUIFID = 1, EmployeeID = 1, UIFStatusID = 1, StartDate = new DateTime(2020, 3, 1) });
            VIPStore.Add("EmployeeTax", new { EmployeeTaxID = 1, EmployeeID = 1, TaxStatusID = 1, DirectiveNumber = "D77" });
            VIPStore.Add("Address", new { AddressID = 1, GenEntityID = 1, DistrictID = 1, StreetFarmName = "Main Road", CityTown = "Durban", CountryCode = "ZAF" });
            VIPStore.Add("Contact", new { ContactID = 1, GenEntityID = 1, ContactTypeID = 1, ContactDetail = "thandi@example.com" });
            VIPStore.Add("BankDetail", new { BankDetailID = 1, GenEntityID = 1, BankID = 1, AccountTypeID = 1, BankBranchID = 1, AccountNo = "123456", DefaultInd = true });
            VIPStore.Add("DriversLicenses", new { DriversLicensesID = 1, GenEntityID = 1, LicenseNumber = "L123", LicenseCategoriesTypeID = 1 });
            // Two hierarchy links share header 1; the second has no HierarchyID and is expected
            // back with its header code and a null HierarchyCode.
            VIPStore.Add("EmployeeRuleHierarchyRel", new { EmployeeRuleHierarchyRelID = 1, EmployeeRuleID = 1, HierarchyHeaderID = 1, HierarchyID = 1 });
            VIPStore.Add("EmployeeRuleHierarchyRel", new { EmployeeRuleHierarchyRelID = 2, EmployeeRuleID = 1, HierarchyHeaderID = 1 });
            // A dictionary is used because the key column name is built from the table name, so
            // for example JobGrade gets JobGradeID 1 and Code JOBGRADE.
            foreach (var table in new[] { "GenEntityType", "GenEntitySubType", "TitleType", "JobGrade", "TaxBranch", "UIFStatus", "TaxStatus", "LeavePolicy", "District", "ContactType", "Bank", "AccountType", "LicenseCategoriesType", "HierarchyHeader" })
                VIPStore.Add(table, new System.Collections.Generic.Dictionary<string, object> { { table + "ID", 1 }, { "Code", table.ToUpperInvariant() } });
            // These three tables keep their codes in other columns than Code, so they are stored
            // one by one with their own values.
            VIPStore.Add("LanguageType", new { LanguageTypeID = 1, LanguageCode = "EN" });
            VIPStore.Add("BankBranch", new { BankBranchID = 1, BranchCode = "632005" });
            VIPStore.Add("Hierarchy", new { HierarchyID = 1, HierarchyHeaderID = 1, HierarchyCode = "FIN" });
        }

        [Fact]
        public async Task GetFullEmployee_ReturnsTheEmployeeWithItsCodesAndLists()
        {
            StoreEmployee();

            // The arguments are employee code, company code and company-rule code, matching the
            // seeded EF01, EFC and EFCR.
            var result = await new EmployeeFullFactory().GetFullEmployee("EF01", "EFC", "EFCR");

            Assert.True(result.Success, result.Message);
            JObject data = result.Data;
            Assert.Equal("EF01", (string)data["EmployeeCode"]);
            Assert.Equal("EFC", (string)data["CompanyCode"]);
            Assert.Equal("EFCR", (string)data["CompanyRuleCode"]);
            Assert.Equal("Thandi", (string)data["FirstName"]);
            Assert.Equal("TITLETYPE", (string)data["TitleTypeCode"]);
            Assert.Equal("EN", (string)data["LanguageTypeCode"]);
            Assert.Equal("JOBGRADE", (string)data["JobGradeCode"]);
            Assert.Equal("TAXSTATUS", (string)data["TaxStatusCode"]);
            Assert.Equal("D77", (string)data["DirectiveNumber"]);
            Assert.Equal("LEAVEPOLICY", (string)data["LeavePolicyCode"]);
            // Only the presence of UIFStartDate is checked, not its value or format.
            Assert.NotNull(data["UIFStartDate"]);
            Assert.Equal("DISTRICT", (string)data["Addresses"][0]["DistrictCode"]);
            Assert.Equal("Main Road", (string)data["Addresses"][0]["StreetFarmName"]);
            Assert.Equal("thandi@example.com", (string)data["Contacts"][0]["ContactDetail"]);
            Assert.Equal("BANK", (string)data["BankAccounts"][0]["BankCode"]);
            Assert.Equal("632005", (string)data["BankAccounts"][0]["BankBranchCode"]);
            Assert.Equal("LICENSECATEGORIESTYPE", (string)data["DriversLicenses"][0]["LicenseCategoriesTypeCode"]);
            Assert.Equal("HIERARCHYHEADER", (string)data["Hierarchies"][0]["HierarchyHeaderCode"]);
            Assert.Equal("FIN", (string)data["Hierarchies"][0]["HierarchyCode"]);
            Assert.Null(data["Hierarchies"][1]["HierarchyCode"]);   // a link without a hierarchy carries only its header code
            Assert.Equal("HIERARCHYHEADER", (string)data["Hierarchies"][1]["HierarchyHeaderCode"]);
            // No generic-field rows are seeded, so the list must be present and empty.
            Assert.Empty(data["GenericFields"]);
        }

        [Fact]
        public async Task GetFullEmployee_KeepsQuotesAndBackslashesInValues()
        {
            StoreEmployee("O\"Neil \\ Mokoena");

            var result = await new EmployeeFullFactory().GetFullEmployee("EF01", "EFC", "EFCR");

            Assert.True(result.Success, result.Message);
            // Reading the parsed value back shows that the quote and the backslash are escaped in
            // the JSON and survive the round trip.
            Assert.Equal("O\"Neil \\ Mokoena", (string)result.Data["LastName"]);
        }

        [Fact]
        public async Task GetFullEmployee_LeavesTheLeavePolicyCodeEmptyWithoutAnActivePolicy()
        {
            StoreEmployee();
            // With the table emptied there is no leave policy, so LeavePolicyCode must come back
            // null while the call still succeeds.
            VIPStore.Table("EmployeeLeavePolicy").Clear();

            var result = await new EmployeeFullFactory().GetFullEmployee("EF01", "EFC", "EFCR");

            Assert.True(result.Success, result.Message);
            Assert.Null((string)result.Data["LeavePolicyCode"]);
        }

        [Theory]
        [InlineData("NOPE", "EFC")]   // no such employee: the resolver fails and no employee loads
        [InlineData("EF01", "XXX")]   // employee found through the company rule, but the company code is not its own
        public async Task GetFullEmployee_FailsWithoutDataWhenTheEmployeeDoesNotResolve(string employeeCode, string companyCode)
        {
            StoreEmployee();

            // The company-rule code is EFCR in both rows; only the employee code or the company
            // code differs.
            var result = await new EmployeeFullFactory().GetFullEmployee(employeeCode, companyCode, "EFCR");

            Assert.False(result.Success);
            Assert.Null(result.Data);
        }

        [Fact]
        public async Task GetFullEmployeeWithEmployeeCode_ReturnsTheEntityWithItsItems()
        {
            StoreEmployee();

            // This variant returns the entity view, with list names such as AddressItems and
            // ContactItems rather than GetFullEmployee's Addresses and Contacts.
            var result = await new EmployeeFullFactory().GetFullEmployeeWithEmployeeCode("EF01", "EFC", "EFCR");

            Assert.True(result.Success, result.Message);
            JObject data = result.Data;
            Assert.Equal("ENT1", (string)data["EntityCode"]);
            Assert.Equal("8001015009087", (string)data["IDNumber"]);
            Assert.Equal("Main Road", (string)data["AddressItems"][0]["StreetFarmName"]);
            Assert.Equal("thandi@example.com", (string)data["ContactItems"][0]["ContactDetail"]);
            Assert.Equal("123456", (string)data["BankDetailItems"][0]["AccountNo"]);
            Assert.Equal("L123", (string)data["DriversLicensesItems"][0]["LicenseNumber"]);
        }

        [Fact]
        public async Task GetFullEmployeeWithEmployeeID_ReturnsTheEntityOfThatEmployee()
        {
            StoreEmployee();

            // The employee id is passed as a string; "1" matches the seeded employee, and the
            // not-found theory passes "abc".
            var result = await new EmployeeFullFactory().GetFullEmployeeWithEmployeeID("1");

            Assert.True(result.Success, result.Message);
            Assert.Equal("ENT1", (string)result.Data["EntityCode"]);
        }

        [Fact]
        public async Task GetFullEmployeeWithIdNumber_TakesTheEntityNotInAProcess()
        {
            StoreEmployee();
            // Entity 2 has the same ID number plus a ProcessID and is inserted first, so a lookup
            // that took the first match would return ENT2; the test expects ENT1.
            VIPStore.Table("GenEntity").Insert(0, VIPStore.ToRow(new { GenEntityID = 2, EntityCode = "ENT2", IDNumber = "8001015009087", ProcessID = 7 }));

            var result = await new EmployeeFullFactory().GetFullEmployeeWithIdNumber("8001015009087");

            Assert.True(result.Success, result.Message);
            Assert.Equal("ENT1", (string)result.Data["EntityCode"]);
        }

        [Theory]
        [InlineData("code", "Could not find employee with Employee Code: NOPE")]
        [InlineData("id", "Could not find employee with Employee ID: abc")]
        [InlineData("idnumber", "Could not find employee with ID number: 0000")]
        public async Task GetFullEmployeeWith_ReportsAnEmployeeNotFound(string by, string message)
        {
            StoreEmployee();
            var factory = new EmployeeFullFactory();

            // by chooses the lookup, and each one gets a value that no seeded row matches; the
            // message must quote that value exactly.
            var result = by == "code" ? await factory.GetFullEmployeeWithEmployeeCode("NOPE", "EFC", "EFCR")
                : by == "id" ? await factory.GetFullEmployeeWithEmployeeID("abc")
                : await factory.GetFullEmployeeWithIdNumber("0000");

            Assert.False(result.Success);
            Assert.Equal(message, result.Message);
            Assert.Null(result.Data);
        }
    }
}
