// Stand-in for the ERP framework's data-access inputs (VIP.Base.Si.Base): CustomSQL, one piece of SQL handed to a
// generated query (a source table or view, or an inline row), written from its callers.
namespace VIP.Base.Si.Base
{
    public class CustomSQL
    {
        public CustomSQL(string sql)
        {
            SQL = sql;
        }

        public string SQL { get; }

        public override string ToString() => SQL;
    }
}
