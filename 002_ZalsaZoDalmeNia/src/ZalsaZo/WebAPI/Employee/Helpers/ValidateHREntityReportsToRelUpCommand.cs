/*
 * Checks through the data portal whether an HR entity stands above a parent entity in the
 * reports-to chain, at least two levels up. The static method builds the command.
 * DataPortal_Execute then sends a recursive CTE that starts at the parent's own row and follows
 * ReportsToHREntityID upward one entity per step. A positive count sets ExistsInTreeUp, which the
 * method returns.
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
    public class ValidateHREntityReportsToRelUpCommand : CommandBase
    {
        int? _parentHREntityID = null;
        int? _childHREntityID = null;

        bool _existsInTreeUp = false;
        /// <summary>
        /// False until DataPortal_Execute gets a positive count.
        /// </summary>
        public bool ExistsInTreeUp { get { return _existsInTreeUp; } }

        private ValidateHREntityReportsToRelUpCommand(int? ParentHREntityID, int? ChildHREntityID)
        {
            _parentHREntityID = ParentHREntityID;
            _childHREntityID = ChildHREntityID;
        }

        /// <summary>
        /// Callers use this method since the constructor is private; the flag comes from the
        /// instance DataPortal.Execute returns.
        /// </summary>
        public static bool ValidateHREntityReportsToRelUp(int? ParentHREntityID, int? ChildHREntityID)
        {
            ValidateHREntityReportsToRelUpCommand cmd = new ValidateHREntityReportsToRelUpCommand(ParentHREntityID, ChildHREntityID);
            cmd = Csla.DataPortal.Execute(cmd);
            return cmd.ExistsInTreeUp;
        }

        protected override void DataPortal_Execute()
        {
            using (ConnectionManager<SqlConnection> SqlConnManager = ConnectionManager<SqlConnection>.GetManager("VIPDB"))
            {
                StringBuilder cmdTxt = new StringBuilder();
                cmdTxt.AppendLine(" WITH HREntityHeirarchy(HREntityID, ReportsToHREntityID)                     ");
                cmdTxt.AppendLine(" AS                                                                          ");
                cmdTxt.AppendLine(" (                                                                           ");
                cmdTxt.AppendLine(" select HREntityID, ReportsToHREntityID                                      ");
                cmdTxt.AppendLine(" from Job.HREntity HREntity                                                  ");
                cmdTxt.AppendLine(" WHERE HREntity.HREntityID = @ParentHREntityID                               ");
                // The anchor is dropped when the parent reports straight to the child, or when its
                // ReportsToHREntityID is NULL, since a comparison with NULL is not true; either
                // way the count is 0 and the result is false.
                cmdTxt.AppendLine(" AND HREntity.ReportsToHREntityID <> @ChildHREntityID                         ");
                cmdTxt.AppendLine(" UNION ALL                                                                   ");
                cmdTxt.AppendLine(" select HREntity.HREntityID, HREntity.ReportsToHREntityID                    ");
                cmdTxt.AppendLine(" from Job.HREntity HREntity                                                  ");
                cmdTxt.AppendLine(" INNER JOIN HREntityHeirarchy                                                ");
                // Example: 5 reports to 6 and 6 reports to 7. Parent 5, Child 7 gives anchor (5,
                // 6), then (6, 7); row 6 reports to 7 and is not 5, so the count is 1 and the
                // result is true. Parent 5, Child 6 has no anchor row, so the result is false.
                cmdTxt.AppendLine(" on HREntity.HREntityID = HREntityHeirarchy.ReportsToHREntityID              ");
                cmdTxt.AppendLine(" )                                                                           ");
                cmdTxt.AppendLine("                                                                             ");
                cmdTxt.AppendLine(" select count(*) from HREntityHeirarchy                                      ");
                // The rows above the parent whose reports-to is the child are counted, so the
                // child sits higher up the parent's chain.
                cmdTxt.AppendLine(" where ReportsToHREntityID = @ChildHREntityID                                ");
                cmdTxt.AppendLine(" AND HREntityHeirarchy.HREntityID <>  ");
                // This scalar subquery repeats the anchor filter. It yields the parent's ID, whose
                // own row is left out, or NULL when the parent reports to the child or is missing,
                // and a NULL lets the outer filter match nothing. If more than one row matched, SQL
                // Server would raise an error.
                cmdTxt.AppendLine(" ( select HREntityID from Job.HREntity HREntity WHERE HREntity.HREntityID = @ParentHREntityID " +
                        " AND HREntity.ReportsToHREntityID <> @ChildHREntityID ) " +
                    " ");

                using (SqlCommand cmd = VIPBaseCommon.CreateSqlCommand(SqlConnManager.Connection, -1))
                {
                    cmd.CommandText = cmdTxt.ToString();
                    // A null parent or child is sent as DBNull and matches no anchor row, so the
                    // result is false.
                    cmd.Parameters.AddWithValue("@ParentHREntityID", (object)_parentHREntityID ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@ChildHREntityID", (object)_childHREntityID ?? DBNull.Value);
                    object result = cmd.ExecuteScalar();
                    int? res = VIPBaseCommon.GetScalarRes<int?>(result);
                    // The flag keeps its false default unless this line assigns it.
                    if (!BaseUtil.IsNullOrZero(res))
                        _existsInTreeUp = res.Value > 0;
                }
            }
        }
    }
}
