/*
 * Drives the motor-vehicle fringe benefit factory's create, update and get calls against rows
 * seeded in VIPStore, then checks the stored FBRightOfUseVehicle and FBRightOfUseVehicleLine rows
 * and the returned result models. Each test seeds one employee through StoreEmployee, builds a
 * JSON request with Request and Line, and calls a fresh factory. Tests that update or read first
 * create vehicles the same way, and they expect vehicle IDs to start at 1 and follow creation
 * order. Failures are read through Messages, which flattens result and business-rule text into one
 * string that the asserts search.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VIP.Base.BaseCsla;
using VIP.BaseInterfaces.WebAPI.Base;
using Xunit;
using ZalsaZo.DalmeNia.Factories;
using ZalsaZo.DalmeNia.Models.Custom;

namespace ZalsaZo.Tests
{
    public class FBMotorVehicleFactoryTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this clearing runs before each one and no
        /// seeded or created rows carry over from an earlier test.
        /// </summary>
        public FBMotorVehicleFactoryTests()
        {
            VIPStore.Clear();
        }

        /// <summary>
        /// Employee FBV01 of company FBVC in an open MONTHLY pay run, with the fringe benefit CAR (given fringe
        /// benefit type) on its payslip definition and a payslip fringe benefit line for it.
        /// </summary>
        private static void StoreEmployee(string benefitType = "MOTVEH", int payRunStatus = 0, bool employeeHasBenefit = true, bool benefitOnPayRun = true)
        {
            // The rows below point at each other through these IDs (CompanyID 1, EmployeeID 1,
            // CompanyRuleID 1, PayRunDefID 1 and so on), so changing one ID means changing every
            // row that refers to it.
            VIPStore.Add("Company", new { CompanyID = 1, CompanyCode = "FBVC" });
            VIPStore.Add("Employee", new { EmployeeID = 1, EmployeeCode = "FBV01", CompanyID = 1 });
            VIPStore.Add("EmployeeRule", new { EmployeeRuleID = 1, EmployeeID = 1, CompanyRuleID = 1 });
            VIPStore.Add("PayPeriodGen", new { PayPeriodGenID = 1, CompanyRuleID = 1, PeriodStatus = "L", CaptureStatus = "O" });
            VIPStore.Add("PayRunDef", new { PayRunDefID = 1, CompanyID = 1, CompanyRuleID = 1, Code = "MONTHLY" });
            // payRunStatus defaults to 0; the test that passes 1 expects the "not Open" rule, so
            // this value decides whether the pay run accepts vehicle changes.
            VIPStore.Add("PayRun", new { PayRunID = 1, PayPeriodGenID = 1, PayRunDefID = 1, PayRunStatus = payRunStatus });
            // Two types are seeded so that benefitType can point CAR at a type other than MOTVEH
            // without adding rows.
            VIPStore.Add("FringeBenefitType", new { FringeBenefitTypeID = 1, Code = "MOTVEH" });
            VIPStore.Add("FringeBenefitType", new { FringeBenefitTypeID = 2, Code = "LOWINT" });
            // Any benefitType other than "MOTVEH" links CAR to type 2. For example, "LOWINT" gives
            // FringeBenefitTypeID 2, which the type-check test expects to be refused.
            VIPStore.Add("FringeBenefitDef", new { FringeBenefitDefID = 1, CompanyID = 1, Code = "CAR", FringeBenefitTypeID = benefitType == "MOTVEH" ? 1 : 2 });
            // Leaving out this link means CAR is not on the MONTHLY pay run definition; both
            // create and get are then expected to fail.
            if (benefitOnPayRun)
                VIPStore.Add("PayRunDefFBDefRel", new { PayRunDefFBDefRelID = 1, PayRunDefID = 1, FringeBenefitDefID = 1 });
            VIPStore.Add("PayslipDef", new { PayslipDefID = 1, EmployeeID = 1, PayRunDefID = 1 });
            // Without this row the employee's payslip definition has no CAR benefit, which create
            // and update are expected to refuse. The payslip line below still points at
            // EmpFringeBenefitDefID 1 even in that case.
            if (employeeHasBenefit)
                VIPStore.Add("EmpFringeBenefitDef", new { EmpFringeBenefitDefID = 1, PayslipDefID = 1, FringeBenefitDefID = 1 });
            VIPStore.Add("Payslip", new { PayslipID = 1, EmployeeID = 1, PayRunID = 1 });
            // A created vehicle line is expected to link to this payslip line
            // (PayslipFringeBenefitLineID 1).
            VIPStore.Add("PayslipFringeBenefitLine", new { PayslipFringeBenefitLineID = 1, PayslipID = 1, EmpFringeBenefitDefID = 1 });
        }

        /// <summary>The request a client sends: employee and company codes with vehicle lines (LineType 5: fringe benefit).</summary>
        private static string Request(params string[] lines) =>
            "{ \"EmployeeCode\": \"FBV01\", \"CompanyCode\": \"FBVC\", \"MotorVehicleLines\": [" + string.Join(",", lines) + "] }";

        /// <summary>
        /// Builds one vehicle line by string concatenation, so text values must not contain quotes.
        /// The decimal is written as is, so 250000m becomes 250000. A vehicleId of 0 names no
        /// vehicle: create uses it for a new one, and update refuses it.
        /// </summary>
        private static string Line(string description = "Sedan", bool isDefault = true, decimal value = 250000m, int vehicleId = 0, string benefitCode = "CAR", string payRunCode = "MONTHLY") =>
            "{ \"PayRunDefinitionCode\": \"" + payRunCode + "\", \"LineType\": 5, \"PayrollDefinitionCode\": \"" + benefitCode + "\", \"Default\": " + (isDefault ? "true" : "false") +
            ", \"Description\": \"" + description + "\", \"DeterminedVehicleValue\": " + value + ", \"IncludesMaintenancePlan\": true, \"EmployeePayment\": 500, \"VatAmount\": 100, \"FBRightofUseVehicleId\": " + vehicleId + " }";

        /// <summary>
        /// Every vehicle row the factory has written so far; it is empty when a request was
        /// refused.
        /// </summary>
        private static List<VIPRow> Vehicles() => VIPStore.Rows("FBRightOfUseVehicle");

        /// <summary>
        /// Joins each result's own message with the message of every error and warning rule of its
        /// business rules, separated by " | ". A single Contains check therefore finds a rule text
        /// wherever it was reported, and the same string serves as failure text for Assert.True.
        /// </summary>
        private static string Messages(IEnumerable<IResultModel> results) =>
            string.Join(" | ", results.SelectMany(r => new[] { r.Message }.Concat(r.BusinessRules.SelectMany(b => b.ErrorRulesCollection.Concat(b.WarningRulesCollection)).Select(e => e.Message))));

        [Fact]
        public async Task Create_AddsTheVehicleAndLinksItToThePayslipLine()
        {
            StoreEmployee();

            var results = await new FBMotorVehicleFactory().CreateMotorVehicleFringeBenefitAsync(Request(Line()));

            Assert.True(results.Single().Success, Messages(results));
            var vehicle = Vehicles().Single();
            Assert.Equal("Sedan", vehicle["Description"]);
            Assert.Equal(1, vehicle["EmpFringeBenefitDefID"]);
            Assert.Equal("A", vehicle["Status"]);
            Assert.Equal(true, vehicle["DefaultInd"]);
            var line = VIPStore.Rows("FBRightOfUseVehicleLine").Single();
            Assert.Equal(vehicle["FBRightOfUseVehicleID"], line["FBRightOfUseVehicleID"]);
            Assert.Equal(1, line["PayslipFringeBenefitLineID"]);
            Assert.Equal(250000m, line["DeterminedVehicleValue"]);
            // The line's own ID is only checked to be positive, so the test does not fix its exact
            // value.
            Assert.True((int)line["FBRightOfUseVehicleLineID"] > 0);
        }

        /// <summary>
        /// Update finds the vehicle by FBRightofUseVehicleId 1, the ID the first create produced.
        /// It must change both the vehicle row and its vehicle line rather than add rows; Single
        /// would throw on a second row.
        /// </summary>
        [Fact]
        public async Task Update_ChangesTheVehicleAndItsPayslipLine()
        {
            StoreEmployee();
            await new FBMotorVehicleFactory().CreateMotorVehicleFringeBenefitAsync(Request(Line()));

            var results = await new FBMotorVehicleFactory().UpdateMotorVehicleFringeBenefitAsync(Request(Line("Bakkie", value: 300000m, vehicleId: 1)));

            Assert.True(results.Single().Success, Messages(results));
            Assert.Equal("Bakkie", Vehicles().Single()["Description"]);
            Assert.Equal(300000m, Vehicles().Single()["DeterminedVehicleValue"]);
            Assert.Equal(300000m, VIPStore.Rows("FBRightOfUseVehicleLine").Single()["DeterminedVehicleValue"]);
        }

        [Fact]
        public async Task Get_ListsTheEmployeesVehicles()
        {
            StoreEmployee();
            await new FBMotorVehicleFactory().CreateMotorVehicleFringeBenefitAsync(Request(Line("Sedan")));
            await new FBMotorVehicleFactory().CreateMotorVehicleFringeBenefitAsync(Request(Line("Bakkie", isDefault: false)));

            // A get whose line has vehicle ID 0 is expected to list every vehicle of the employee,
            // in creation order, as one result.
            var results = await new FBMotorVehicleFactory().GetMotorVehicleFringeBenefitAsync(Request(Line()));

            List<MotorVehicleDefViewModel> vehicles = results.Single().Data;
            Assert.Equal(new[] { "Sedan", "Bakkie" }, vehicles.Select(v => v.Description));
            Assert.Equal(new[] { 1, 2 }, vehicles.Select(v => v.FBRightofUseVehicleId));

            // Each line asking for one vehicle gets a result of its own.
            results = await new FBMotorVehicleFactory().GetMotorVehicleFringeBenefitAsync(Request(Line(vehicleId: 1), Line(vehicleId: 2)));

            // Each result's Data is cast to the list type and must hold exactly the one vehicle
            // its line named, with results in the order of the lines.
            Assert.Equal(new[] { "Sedan", "Bakkie" }, results.Select(r => ((List<MotorVehicleDefViewModel>)r.Data).Single().Description));
        }

        /// <summary>
        /// Creating a second default vehicle must flip the first one's DefaultInd to false on both
        /// the vehicle row and its vehicle line, leaving only the newest default.
        /// </summary>
        [Fact]
        public async Task Create_ANewDefaultVehicleClearsTheOldDefault()
        {
            StoreEmployee();
            await new FBMotorVehicleFactory().CreateMotorVehicleFringeBenefitAsync(Request(Line("Sedan")));

            await new FBMotorVehicleFactory().CreateMotorVehicleFringeBenefitAsync(Request(Line("Bakkie")));

            Assert.Equal(new object[] { false, true }, Vehicles().Select(v => v["DefaultInd"]));
            Assert.Equal(new object[] { false, true }, VIPStore.Rows("FBRightOfUseVehicleLine").Select(v => v["DefaultInd"]));
        }

        /// <summary>
        /// The second Sedan has the same description as the first but is not default. The test
        /// expects a new vehicle (ID 2) and a second line pointing at it, not reuse of vehicle 1.
        /// </summary>
        [Fact]
        public async Task Create_LinksThePayslipLineToTheNewVehicle_WhenAnOlderOneIsAlike()
        {
            StoreEmployee();
            await new FBMotorVehicleFactory().CreateMotorVehicleFringeBenefitAsync(Request(Line("Sedan")));

            await new FBMotorVehicleFactory().CreateMotorVehicleFringeBenefitAsync(Request(Line("Sedan", isDefault: false)));

            Assert.Equal(new object[] { 1, 2 }, VIPStore.Rows("FBRightOfUseVehicleLine").Select(v => v["FBRightOfUseVehicleID"]));
        }

        /// <summary>
        /// Rules are checked over all lines of a request before anything is stored. Two default
        /// lines, or an empty description next to a valid line, give one failed result and no
        /// vehicle rows.
        /// </summary>
        [Theory]
        [InlineData("two defaults", "Only one Motor Vehicle detail can be set as default")]
        [InlineData("no description", "Vehicle description is required")]
        public async Task Create_RejectsTheWholeRequest_WhenALineBreaksARule(string fault, string message)
        {
            StoreEmployee();
            // In the no-description case the first line is made non-default, so only the empty
            // description breaks a rule and not a second default.
            var request = fault == "two defaults" ? Request(Line("Sedan"), Line("Bakkie")) : Request(Line("Sedan", isDefault: false), Line(""));

            var results = await new FBMotorVehicleFactory().CreateMotorVehicleFringeBenefitAsync(request);

            Assert.False(results.Single().Success);
            Assert.Contains(message, results.Single().Message);
            Assert.Empty(Vehicles());
        }

        /// <summary>
        /// Each case breaks one lookup: the unknown company NOCO, the pay run definition WEEKLY, or
        /// the benefit BIKE. The factory must answer with error rules and store nothing.
        /// </summary>
        [Theory]
        [InlineData("NOCO", "MONTHLY", "CAR")]
        [InlineData("FBVC", "WEEKLY", "CAR")]
        [InlineData("FBVC", "MONTHLY", "BIKE")]
        public async Task Create_FailsWhenACodeDoesNotResolve(string companyCode, string payRunCode, string benefitCode)
        {
            StoreEmployee();
            // Request fixes the company code, so it is changed by replacing the quoted "FBVC" in
            // the built JSON. Only that exact quoted value matches, so EmployeeCode FBV01 is
            // untouched.
            var request = Request(Line(payRunCode: payRunCode, benefitCode: benefitCode)).Replace("\"FBVC\"", "\"" + companyCode + "\"");

            var results = await new FBMotorVehicleFactory().CreateMotorVehicleFringeBenefitAsync(request);

            Assert.False(results.Single().Success);
            Assert.True(results.Single().ContainsErrorRules());
            Assert.Empty(Vehicles());
        }

        [Fact]
        public async Task Create_GivesTheNotOpenRuleAndStoresNothing_WhenThePayRunIsNotOpen()
        {
            // PayRunStatus 1 is the value this test uses for a pay run that is not open. The
            // expected rule text names the pay run definition code MONTHLY.
            StoreEmployee(payRunStatus: 1);

            var results = await new FBMotorVehicleFactory().CreateMotorVehicleFringeBenefitAsync(Request(Line()));

            Assert.True(results.Single().ContainsErrorRules());
            Assert.Contains("The pay run MONTHLY is not Open", Messages(results));
            Assert.Empty(Vehicles());
        }

        /// <summary>
        /// Without the PayRunDefFBDefRel link, create and get should both refuse the CAR code with
        /// the same message, and neither may add a vehicle.
        /// </summary>
        [Theory]
        [InlineData("create")]
        [InlineData("get")]
        public async Task FailsWhenTheBenefitIsNotOnThePayRun(string job)
        {
            StoreEmployee(benefitOnPayRun: false);
            var factory = new FBMotorVehicleFactory();
            var request = Request(Line());

            var results = job == "create" ? await factory.CreateMotorVehicleFringeBenefitAsync(request)
                : await factory.GetMotorVehicleFringeBenefitAsync(request);

            Assert.False(results.Single().Success);
            Assert.Contains("Payroll Definition CAR does not exist for this employee or is not linked", Messages(results));
            Assert.Empty(Vehicles());
        }

        [Fact]
        public async Task Create_FailsWhenTheBenefitIsNotAMotorVehicleBenefit()
        {
            // CAR exists and is on the pay run here but is linked to the LOWINT type, so the
            // motor-vehicle type check alone must refuse it.
            StoreEmployee(benefitType: "LOWINT");

            var results = await new FBMotorVehicleFactory().CreateMotorVehicleFringeBenefitAsync(Request(Line()));

            Assert.False(results.Single().Success);
            Assert.Contains("is not linked to Fringe Benefit Type", Messages(results));
            Assert.Empty(Vehicles());
        }

        [Fact]
        public async Task Create_FailsWhenTheEmployeeDoesNotHaveTheBenefit()
        {
            // Only the EmpFringeBenefitDef row is missing; the expected message is the leading
            // part of the one given when the benefit is not on the pay run.
            StoreEmployee(employeeHasBenefit: false);

            var results = await new FBMotorVehicleFactory().CreateMotorVehicleFringeBenefitAsync(Request(Line()));

            Assert.False(results.Single().Success);
            Assert.Contains("Payroll Definition CAR does not exist for this employee", Messages(results));
        }

        [Fact]
        public async Task Update_FailsWhenTheEmployeeDoesNotHaveTheBenefit()
        {
            // No vehicle is created first, so vehicle ID 1 names nothing; the test still expects
            // the benefit message.
            StoreEmployee(employeeHasBenefit: false);

            var results = await new FBMotorVehicleFactory().UpdateMotorVehicleFringeBenefitAsync(Request(Line(vehicleId: 1)));

            Assert.False(results.Single().Success);
            Assert.Contains("Payroll Definition CAR does not exist for this employee", Messages(results));
        }

        /// <summary>
        /// ID 0 is met with a request for an ID, and ID 7 is not a stored vehicle. In both cases
        /// the created Sedan must keep its description, since nothing may be written.
        /// </summary>
        [Theory]
        [InlineData(0, "Please specify FBRightofUseVehicleId")]
        [InlineData(7, "FBRightofUseVehicleId 7 does not exist")]
        public async Task Update_FailsWithoutAKnownVehicleId(int vehicleId, string message)
        {
            StoreEmployee();
            await new FBMotorVehicleFactory().CreateMotorVehicleFringeBenefitAsync(Request(Line()));

            var results = await new FBMotorVehicleFactory().UpdateMotorVehicleFringeBenefitAsync(Request(Line("Bakkie", vehicleId: vehicleId)));

            Assert.False(results.Single().Success);
            Assert.Contains(message, Messages(results));
            Assert.Equal("Sedan", Vehicles().Single()["Description"]);
        }
    }
}
