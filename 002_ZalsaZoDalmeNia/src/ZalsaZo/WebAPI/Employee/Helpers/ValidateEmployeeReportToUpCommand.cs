/*
 * Runs a recursive CTE through the data portal to test a parent employee against a child employee
 * upward in the reporting tree, and returns the outcome as a flag. The static method builds the
 * command, the portal calls DataPortal_Execute, and the count that comes back sets ExistsInTreeUp.
 * The anchor is the parent's row, kept only when its ReportToEmployeeID equals the child, and each
 * recursive step adds the employee that the previous row reports to.
 */
using Csla;
using Csla.Data;
using System;
using System.Data.SqlClient;
using VIP.Base.BaseCsla;
using VIP.Base;
using Newtonsoft.Json;
using System.Text;


namespace ZalsaZo.WebAPI.Employee.Helpers
{
    internal class ValidateEmployeeReportToUpCommand : CommandBase
    {
        int? _parentEmployeeID = null;
        int? _childEmployeeID = null;
        int? _previousPriority1ReportToEmployeeID = null;

        bool _existsInTreeUp = false;
        /// <summary>
        /// False until DataPortal_Execute gets a positive count.
        /// </summary>
        public bool ExistsInTreeUp { get { return _existsInTreeUp; } }

        private ValidateEmployeeReportToUpCommand(int? ParentEmployeeID, int? ChildEmployeeID, int? PreviousPriority1ReportToEmployeeID)
        {
            _parentEmployeeID = ParentEmployeeID;
            _childEmployeeID = ChildEmployeeID;
            _previousPriority1ReportToEmployeeID = PreviousPriority1ReportToEmployeeID;
        }

        /// <summary>
        /// Callers use this method because the constructor is private; the flag comes from the
        /// instance DataPortal.Execute returns.
        /// </summary>
        public static bool ValidateEmployeeReportToUp(int? ParentEmployeeID, int? ChildEmployeeID, int? PreviousPriority1ReportToEmployeeID)
        {
            ValidateEmployeeReportToUpCommand cmd = new ValidateEmployeeReportToUpCommand(ParentEmployeeID, ChildEmployeeID, PreviousPriority1ReportToEmployeeID);
            cmd = Csla.DataPortal.Execute(cmd);
            return cmd.ExistsInTreeUp;
        }

        protected override void DataPortal_Execute()
        {
            using (ConnectionManager<SqlConnection> SqlConnManager = ConnectionManager<SqlConnection>.GetManager("VIPDB"))
            {
                StringBuilder cmdTxt = new StringBuilder();
                cmdTxt.AppendLine(" WITH EmployeeHeirarchy(EmployeeID, ReportToEmployeeID)                      ");
                cmdTxt.AppendLine(" AS                                                                          ");
                cmdTxt.AppendLine(" (                                                                           ");
                cmdTxt.AppendLine(" select EmployeeID, ReportToEmployeeID                                       ");
                cmdTxt.AppendLine(" from Employee.Employee emp                                                  ");
                // Example: 20 reports to 30 and 30 reports to 40. Parent 20, Child 30 gives anchor
                // (20, 30), then (30, 40), then 40's row, and stops once a ReportToEmployeeID is
                // NULL; one row has EmployeeID 20, so the result is true. Parent 20, Child 40 has
                // no anchor row, so the count is 0 and the result is false.
                cmdTxt.AppendLine(" WHERE emp.EmployeeID = @ParentEmployeeID                                    ");
                cmdTxt.AppendLine(" AND emp.ReportToEmployeeID = @ChildEmployeeID                               ");
                cmdTxt.AppendLine(" UNION ALL                                                                   ");
                cmdTxt.AppendLine(" select emp.EmployeeID, emp.ReportToEmployeeID                               ");
                cmdTxt.AppendLine(" from Employee.Employee emp                                                  ");
                cmdTxt.AppendLine(" INNER JOIN EmployeeHeirarchy                                                ");
                cmdTxt.AppendLine(" on emp.EmployeeID = EmployeeHeirarchy.ReportToEmployeeID                    ");
                cmdTxt.AppendLine(" )                                                                           ");
                cmdTxt.AppendLine("                                                                             ");
                // In a chain without repeats only the anchor row carries the parent's ID, so the
                // count is 1 exactly when the parent reports directly to the child.
                cmdTxt.AppendLine(" select count(*) from EmployeeHeirarchy                                      ");
                cmdTxt.AppendLine(" where EmployeeID = @ParentEmployeeID                                        ");

                using (SqlCommand cmd = VIPBaseCommon.CreateSqlCommand(SqlConnManager.Connection, -1))
                {
                    cmd.CommandText = cmdTxt.ToString();
                    // A null parent or child turns the anchor's tests into comparisons with NULL,
                    // which match no row, so the result is false.
                    cmd.Parameters.AddWithValue("@ParentEmployeeID", (object)_parentEmployeeID ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@PreviousPriority1ReportToEmployeeID", (object)_previousPriority1ReportToEmployeeID ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@ChildEmployeeID", (object)_childEmployeeID ?? DBNull.Value);
                    object result = cmd.ExecuteScalar();
                    int? res = VIPBaseCommon.GetScalarRes<int?>(result);
                    if (!BaseUtil.IsNullOrZero(res))
                        _existsInTreeUp = res.Value > 0;
                }
            }
        }
    }
}
