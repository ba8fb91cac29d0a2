/*
 * Exercises the leave-cancel factory against the in-memory VIPStore, which the constructor empties
 * before each test. StoreEmployeeWithLeave seeds one company, one company rule, a live pay period,
 * employee 7 and two leave bookings. Tests then feed JSON lines through ProcessAll, Validate or
 * Process, or call CanProcessCompanyRule directly. Each test checks both the returned results and
 * the stored LeaveTransaction rows. A cancel must set Cancelled and zero CalculatedUnits, while
 * refusals and validation must leave booking 101 untouched.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using VIP.Base.BaseBO.API;
using VIP.Base.BaseCsla;
using Xunit;
using ZalsaZo.DalmeNia.Base;
using ZalsaZo.DalmeNia.Base.Factories;

namespace ZalsaZo.Tests
{
    public class CancelLeaveTransactionFactoryTests
    {
        public CancelLeaveTransactionFactoryTests()
        {
            // xUnit builds a new instance for each test, so clearing here starts every test with
            // an empty store; otherwise rows from an earlier test would make Leave(id).Single()
            // throw on duplicates.
            VIPStore.Clear();
        }

        /// <summary>Employee 7 (rule 70 under company rule 1, live period capture status as given) with two leave bookings.</summary>
        private static void StoreEmployeeWithLeave(string captureStatus = "O", bool firstCancelled = false)
        {
            VIPStore.Add("Company", new { CompanyID = 1, CompanyCode = "C1" });
            VIPStore.Add("CompanyRule", new { CompanyRuleID = 1, CompanyID = 1, CompanyRuleCode = "R1" });
            // The pay period's CaptureStatus is the value the refusal and CanProcessCompanyRule
            // theories vary; the success tests run under the default "O".
            VIPStore.Add("PayPeriodGen", new { PayPeriodGenID = 5, CompanyRuleID = 1, PeriodStatus = "L", CaptureStatus = captureStatus });
            VIPStore.Add("Employee", new { EmployeeID = 7, EmployeeCode = "E7", CompanyID = 1 });
            VIPStore.Add("EmployeeRule", new { EmployeeRuleID = 70, EmployeeID = 7, CompanyRuleID = 1 });
            // Booking 100 can be stored already cancelled through firstCancelled, so a theory row
            // can check that cancelling it again is refused.
            VIPStore.Add("LeaveTransaction", new { LeaveTransactionID = 100, EmployeeID = 7, EmployeeRuleID = 70, ReferenceNumber = "LV-100", Units = 2m, CalculatedUnits = 2m, Cancelled = firstCancelled });
            VIPStore.Add("LeaveTransaction", new { LeaveTransactionID = 101, EmployeeID = 7, EmployeeRuleID = 70, ReferenceNumber = "LV-101", Units = 1m, CalculatedUnits = 1m, Cancelled = false });
        }

        /// <summary>
        /// Re-reads the stored row on every call; Single fails the test if the id is missing or
        /// stored twice.
        /// </summary>
        private static VIPRow Leave(int id) => VIPStore.Rows("LeaveTransaction", r => VIPStore.AreEqual(r.Value("LeaveTransactionID"), id)).Single();

        [Fact]
        public async Task ProcessAll_CancelsByIdAndByReference_RecalculatesAndSaves_OneResultPerLine()
        {
            StoreEmployeeWithLeave();
            var lines = APILineList.NewAPILineList();
            // One line names the booking by id and the other by employee plus reference number, so
            // both lookup paths run in one call.
            var byId = lines.AddNewRec();
            byId.APILineID = Guid.NewGuid();
            byId.LineData = "{\"LeaveTransactionID\":100}";
            var byReference = lines.AddNewRec();
            byReference.APILineID = Guid.NewGuid();
            byReference.LineData = "{\"EmployeeID\":7,\"ReferenceNumber\":\"LV-101\"}";

            var results = await new CancelLeaveTransactionFactory().ProcessAll(lines);

            Assert.Equal(2, results.Count);
            Assert.All(results, r => Assert.True(r.Success, r.Message));
            // Results are matched to lines by APIObjectID rather than by position, and both sides
            // are sorted first, so the order in which results come back does not matter.
            Assert.Equal(new[] { byId.APILineID, byReference.APILineID }.OrderBy(g => g),
                results.Select(r => ((ResultDataModel)r.Data).APIObjectID.Value).OrderBy(g => g));
            foreach (var id in new[] { 100, 101 })
            {
                // Both bookings, of 2 and 1 units, must end with CalculatedUnits 0, showing the
                // cancel recalculates the row and does not only flag it.
                Assert.Equal(true, Leave(id).Value("Cancelled"));
                Assert.Equal(0m, Leave(id).Value("CalculatedUnits"));
            }
        }

        [Fact]
        public async Task ProcessAll_OverFortyEmployeesOfOneCompanyRule_CancelsEveryBooking()
        {
            StoreEmployeeWithLeave();
            var lines = APILineList.NewAPILineList();
            // Employees 8 to 47 add 40 bookings, ids 1008 to 1047, all under company rule 1, each
            // with its own line.
            for (int e = 8; e < 48; e++)
            {
                VIPStore.Add("Employee", new { EmployeeID = e, EmployeeCode = "E" + e, CompanyID = 1 });
                VIPStore.Add("EmployeeRule", new { EmployeeRuleID = e * 10, EmployeeID = e, CompanyRuleID = 1 });
                VIPStore.Add("LeaveTransaction", new { LeaveTransactionID = 1000 + e, EmployeeID = e, EmployeeRuleID = e * 10, Units = 1m, CalculatedUnits = 1m, Cancelled = false });
                var line = lines.AddNewRec();
                line.APILineID = Guid.NewGuid();
                line.LineData = "{\"LeaveTransactionID\":" + (1000 + e) + "}";
            }

            var results = await new CancelLeaveTransactionFactory().ProcessAll(lines);

            Assert.All(results, r => Assert.True(r.Success, r.Message));
            // Range(8, 40) covers exactly the ids added in the loop; bookings 100 and 101 are not
            // in the lines and are not checked here.
            Assert.All(Enumerable.Range(8, 40), e => Assert.Equal(true, Leave(1000 + e).Value("Cancelled")));
        }

        [Fact]
        public async Task Validate_ChecksTheCancelButSavesNothing()
        {
            StoreEmployeeWithLeave();

            // Validate runs the checks on booking 101, but the stored row must still read
            // Cancelled false afterwards.
            var result = await new CancelLeaveTransactionFactory().Validate("{\"LeaveTransactionID\":101}", null);

            Assert.True(result.Success, result.Message);
            Assert.Equal(false, Leave(101).Value("Cancelled"));
        }

        /// <summary>
        /// Rows cover, in order: booking 100 already cancelled, a capture status of "A", an unknown
        /// id 999, a reference with no EmployeeID, an unknown reference, and id 101 sent with
        /// reference LV-100, which belongs to booking 100.
        /// </summary>
        [Theory]
        [InlineData("{\"LeaveTransactionID\":100}", "O", true, "Cannot cancel this leave transaction")]
        [InlineData("{\"LeaveTransactionID\":101}", "A", false, "Capture Status = Stop All")]
        [InlineData("{\"LeaveTransactionID\":999}", "O", false, "Could not Resolve the EmployeeID")]
        [InlineData("{\"ReferenceNumber\":\"LV-101\"}", "O", false, "Employee ID Expected")]
        [InlineData("{\"EmployeeID\":7,\"ReferenceNumber\":\"LV-999\"}", "O", false, "Could not Resolve the LeaveTransactionID")]
        [InlineData("{\"EmployeeID\":7,\"LeaveTransactionID\":101,\"ReferenceNumber\":\"LV-100\"}", "O", false, "Invalid Reference Number")]
        public async Task Process_RefusesWhatCannotBeCancelled(string json, string captureStatus, bool firstCancelled, string expected)
        {
            StoreEmployeeWithLeave(captureStatus, firstCancelled);

            var result = await new CancelLeaveTransactionFactory().Process(json, null);

            Assert.False(result.Success);
            // The refusal text may come in Message or among the business-rule errors, so both are
            // gathered and searched case-insensitively for the expected fragment.
            var messages = new[] { result.Message ?? "" }.Concat(result.BusinessRules.SelectMany(p => p.ErrorRulesCollection).Select(r => r.Message));
            Assert.Contains(messages, m => m.IndexOf(expected, StringComparison.OrdinalIgnoreCase) >= 0);
            // Most rows target booking 101, and whichever refusal occurs, it must stay
            // uncancelled.
            Assert.Equal(false, Leave(101).Value("Cancelled"));
        }

        [Theory]
        [InlineData("O", 0, true, null)]
        [InlineData("L", 0, false, "Processing not allowed with a Capture Status of: Stop Leave")]
        [InlineData("O", 2, false, "No Open Pay Runs")]
        public void CanProcessCompanyRule_StopsOnLeaveCaptureStatusOrWithoutAnOpenRun(string captureStatus, int payRunStatus, bool expected, string message)
        {
            StoreEmployeeWithLeave(captureStatus);
            // The run belongs to pay period 5 of company rule 1; status 0 lets the rule through,
            // while status 2 gives the "No Open Pay Runs" refusal.
            VIPStore.Add("PayRun", new { PayRunID = 1, PayPeriodGenID = 5, PayRunDefID = 1, PayRunStatus = payRunStatus });
            var companyRule = VIP.Base.BaseBO.Company.StaticCSLAObjects.CompanyRuleParametersNOSECURITY.GetByKey(1);
            // reason starts null and is passed by ref; it must stay null when the rule may be
            // processed and carry the message when it may not.
            string reason = null;

            Assert.Equal(expected, new CancelLeaveTransactionFactory().CanProcessCompanyRule(companyRule, ref reason));
            Assert.Equal(message, reason);
        }
    }
}
