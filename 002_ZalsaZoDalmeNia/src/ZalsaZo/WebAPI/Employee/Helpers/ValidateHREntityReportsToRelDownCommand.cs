/*
 * Checks through the data portal whether one HR entity is below another in the reports-to tree.
 * The static method builds the command. DataPortal_Execute then sends a recursive CTE that starts
 * at the entities reporting straight to the parent and adds every entity reporting to one already
 * found. A positive count of rows for the child sets ExistsInTreeDown, which the method returns.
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
    public class ValidateHREntityReportsToRelDownCommand : CommandBase
    {
        int? _parentHREntityID = null;
        int? _childHREntityID = null;

        bool _existsInTreeDown = false;
        /// <summary>
        /// False until DataPortal_Execute gets a positive count.
        /// </summary>
        public bool ExistsInTreeDown { get { return _existsInTreeDown; } }

        private ValidateHREntityReportsToRelDownCommand(int? ParentHREntityID, int? ChildHREntityID)
        {
            _parentHREntityID = ParentHREntityID;
            _childHREntityID = ChildHREntityID;
        }

        /// <summary>
        /// Callers use this method since the constructor is private; the flag comes from the
        /// instance DataPortal.Execute returns.
        /// </summary>
        public static bool ValidateHREntityReportsToRelDown(int? ParentHREntityID, int? ChildHREntityID)
        {
            ValidateHREntityReportsToRelDownCommand cmd = new ValidateHREntityReportsToRelDownCommand(ParentHREntityID, ChildHREntityID);
            cmd = Csla.DataPortal.Execute(cmd);
            return cmd.ExistsInTreeDown;
        }

        protected override void DataPortal_Execute()
        {
            using (ConnectionManager<SqlConnection> SqlConnManager = ConnectionManager<SqlConnection>.GetManager("VIPDB"))
            {
                StringBuilder cmdTxt = new StringBuilder();
                cmdTxt.AppendLine(" WITH HREntityHeirarchy(HREntityID, ReportsToHREntityID)                     ");
                cmdTxt.AppendLine(" AS                                                                          ");
                cmdTxt.AppendLine(" (                                                                           ");
                cmdTxt.AppendLine("   select HREntityID, ReportsToHREntityID                                    ");
                cmdTxt.AppendLine("   from Job.HREntity HREntity                                       ");
                cmdTxt.AppendLine("   WHERE HREntity.ReportsToHREntityID = @ParentHREntityID                   ");
                // Since anchor rows already have ReportsToHREntityID equal to the parent, this
                // only tests that parent and child differ: with both set to 1 no anchor row exists
                // and the result is false.
                cmdTxt.AppendLine("   AND HREntity.ReportsToHREntityID <> @ChildHREntityID                         ");
                cmdTxt.AppendLine("   UNION ALL                                                                 ");
                cmdTxt.AppendLine("   select HREntity.HREntityID, HREntity.ReportsToHREntityID                ");
                cmdTxt.AppendLine("   from Job.HREntity HREntity                                       ");
                cmdTxt.AppendLine("   INNER JOIN HREntityHeirarchy                                              ");
                // Example: 2 reports to 1 and 3 reports to 2; Parent 1, Child 3 gives anchor (2,
                // 1), then (3, 2), one row for 3, so the result is true.
                cmdTxt.AppendLine("   on HREntity.ReportsToHREntityID = HREntityHeirarchy.HREntityID           ");
                cmdTxt.AppendLine(" )                                                                           ");
                cmdTxt.AppendLine("                                                                             ");
                cmdTxt.AppendLine(" select count(*) from HREntityHeirarchy                                      ");
                cmdTxt.AppendLine(" where HREntityID = @ChildHREntityID                                         ");

                using (SqlCommand cmd = VIPBaseCommon.CreateSqlCommand(SqlConnManager.Connection, -1))
                {
                    cmd.CommandText = cmdTxt.ToString();
                    // A null parent or child is sent as DBNull, and the anchor's comparisons with
                    // NULL match no row, so the result is false.
                    cmd.Parameters.AddWithValue("@ParentHREntityID", (object)_parentHREntityID ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@ChildHREntityID", (object)_childHREntityID ?? DBNull.Value);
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
