/*
 * Answers whether one employee lies somewhere below another in the reporting tree, as a CSLA
 * command run through the data portal. The static method builds the command from three nullable
 * IDs. The portal then runs DataPortal_Execute, which sends a recursive CTE to the database and
 * sets the flag from the count it returns, and the method returns that flag. The CTE starts at the
 * parent's direct reports, minus one named branch, and keeps adding everyone who reports to a row
 * already found.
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
    internal class ValidateEmployeeReportToDownCommand : CommandBase
    {
        /// <summary>
        /// Set once by the private constructor and read only by DataPortal_Execute, where a null is
        /// sent as DBNull.
        /// </summary>
        int? _parentEmployeeID = null;
        int? _childEmployeeID = null;
        int? _previousPriority1ReportToEmployeeID = null;

        bool _existsInTreeDown = false;
        /// <summary>
        /// False until DataPortal_Execute finds the child at least once in the searched subtree.
        /// </summary>
        public bool ExistsInTreeDown { get { return _existsInTreeDown; } }

        private ValidateEmployeeReportToDownCommand(int? ParentEmployeeID, int? ChildEmployeeID, int? PreviousPriority1ReportToEmployeeID)
        {
            _parentEmployeeID = ParentEmployeeID;
            _childEmployeeID = ChildEmployeeID;
            _previousPriority1ReportToEmployeeID = PreviousPriority1ReportToEmployeeID;
        }

        /// <summary>
        /// The constructor is private, so callers use this method; the flag is read from the
        /// instance DataPortal.Execute returns, which with a remote portal is not the object built
        /// here.
        /// </summary>
        public static bool ValidateEmployeeReportToDown(int? ParentEmployeeID, int? ChildEmployeeID, int? PreviousPriority1ReportToEmployeeID)
        {
            ValidateEmployeeReportToDownCommand cmd = new ValidateEmployeeReportToDownCommand(ParentEmployeeID, ChildEmployeeID, PreviousPriority1ReportToEmployeeID);
            cmd = Csla.DataPortal.Execute(cmd);
            return cmd.ExistsInTreeDown;
        }

        protected override void DataPortal_Execute()
        {
            using (ConnectionManager<SqlConnection> SqlConnManager = ConnectionManager<SqlConnection>.GetManager("VIPDB"))
            {
                StringBuilder cmdTxt = new StringBuilder();
                // Example: 11 reports to 10 and 14 reports to 11; with Parent 10, Child 14 and no
                // Previous, the anchor gives 11, recursion adds 14, the count is 1 and the result
                // is true. The parent's own row is never an anchor row.
                cmdTxt.AppendLine(" WITH EmployeeHeirarchy(EmployeeID, ReportToEmployeeID)                      ");
                cmdTxt.AppendLine(" AS                                                                          ");
                cmdTxt.AppendLine(" (                                                                           ");
                cmdTxt.AppendLine("   select EmployeeID, ReportToEmployeeID                                     ");
                cmdTxt.AppendLine("   from Employee.Employee emp                                                ");
                cmdTxt.AppendLine("   WHERE emp.ReportToEmployeeID = @ParentEmployeeID                          ");
                // Leaving out one direct report here also leaves out its whole subtree, since the
                // recursion only grows from anchor rows. Example: 11 and 12 report to 10, and 13
                // reports to 12. With Parent 10 and Previous 12, only 11's branch is searched, so
                // Child 13 gives false. A NULL parameter leaves no branch out.
                cmdTxt.AppendLine("   AND (@PreviousPriority1ReportToEmployeeID IS NULL OR emp.EmployeeID <> @PreviousPriority1ReportToEmployeeID) ");
                cmdTxt.AppendLine("   UNION ALL                                                                 ");
                cmdTxt.AppendLine("   select emp.EmployeeID, emp.ReportToEmployeeID                             ");
                cmdTxt.AppendLine("   from Employee.Employee emp                                                ");
                cmdTxt.AppendLine("   INNER JOIN EmployeeHeirarchy                                              ");
                cmdTxt.AppendLine("   on emp.ReportToEmployeeID = EmployeeHeirarchy.EmployeeID                  ");
                cmdTxt.AppendLine(" )                                                                           ");
                cmdTxt.AppendLine("                                                                             ");
                cmdTxt.AppendLine(" select count(*) from EmployeeHeirarchy                                      ");
                cmdTxt.AppendLine(" where EmployeeID = @ChildEmployeeID                                         ");

                using (SqlCommand cmd = VIPBaseCommon.CreateSqlCommand(SqlConnManager.Connection, -1))
                {
                    cmd.CommandText = cmdTxt.ToString();
                    // With a null parent the anchor compares ReportToEmployeeID to NULL, which is
                    // never true, so nothing is found and the result is false; a null child
                    // likewise matches no row in the final count.
                    cmd.Parameters.AddWithValue("@ParentEmployeeID", (object)_parentEmployeeID ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@PreviousPriority1ReportToEmployeeID", (object)_previousPriority1ReportToEmployeeID ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@ChildEmployeeID", (object)_childEmployeeID ?? DBNull.Value);
                    object result = cmd.ExecuteScalar();
                    int? res = VIPBaseCommon.GetScalarRes<int?>(result);
                    // The flag keeps its false default unless this line assigns it.
                    if (!BaseUtil.IsNullOrZero(res))
                        _existsInTreeDown = res.Value > 0;
                }
            }
        }
    }
}
