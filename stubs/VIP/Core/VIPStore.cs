// Stand-in for the ERP database behind the business-object framework (VIP.*): an in-memory store of rows,
// one table per business-object name. Business objects fetch their values from it and save them back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace VIP.Base.BaseCsla
{
    /// <summary>A stored row: column name (any case) to value.</summary>
    public class VIPRow : Dictionary<string, object>
    {
        public VIPRow() : base(StringComparer.OrdinalIgnoreCase) { }
        public VIPRow(IDictionary<string, object> values) : base(values, StringComparer.OrdinalIgnoreCase) { }

        public object Value(string column) => TryGetValue(column, out var v) ? v : null;
    }

    public static class VIPStore
    {
        private static readonly Dictionary<string, List<VIPRow>> _tables = new Dictionary<string, List<VIPRow>>(StringComparer.OrdinalIgnoreCase);
        internal static readonly object _lock = new object();

        public static List<VIPRow> Table(string name)
        {
            lock (_lock)
            {
                if (!_tables.TryGetValue(name, out var rows))
                    _tables[name] = rows = new List<VIPRow>();
                return rows;
            }
        }

        /// <summary>Adds a row; its values come from an object's public properties or from a dictionary.</summary>
        public static VIPRow Add(string table, object values)
        {
            var row = ToRow(values);
            lock (_lock) Table(table).Add(row);
            return row;
        }

        public static VIPRow ToRow(object values)
        {
            if (values is IDictionary<string, object> dict)
                return new VIPRow(dict);
            var row = new VIPRow();
            foreach (var p in values.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0))
                row[p.Name] = p.GetValue(values);
            return row;
        }

        public static List<VIPRow> Rows(string table, Func<VIPRow, bool> match = null)
        {
            lock (_lock) return Table(table).Where(r => match == null || match(r)).ToList();
        }

        /// <summary>Rows of a table whose columns equal every set (non-default) public property of an input object.</summary>
        public static List<VIPRow> Match(string table, object input, params string[] ignore)
        {
            var conds = input.GetType().GetProperties()
                .Where(p => p.GetIndexParameters().Length == 0 && !ignore.Contains(p.Name) && IsSimple(p.PropertyType))
                .Select(p => new { p.Name, Value = p.GetValue(input) })
                .Where(c => c.Value != null && !Equals(c.Value, DefaultOf(c.Value.GetType())))
                .ToList();
            return Rows(table, r => conds.All(c => AreEqual(r.Value(c.Name), c.Value)));
        }

        public static int NextKey(string table, string keyColumn)
        {
            lock (_lock)
                return Table(table).Select(r => r.Value(keyColumn)).Where(v => v != null)
                    .Select(v => Convert.ToInt32(v, CultureInfo.InvariantCulture)).DefaultIfEmpty(0).Max() + 1;
        }

        public static void Clear()
        {
            lock (_lock) _tables.Clear();
        }

        public static bool IsSimple(Type t)
        {
            t = Nullable.GetUnderlyingType(t) ?? t;
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime) || t == typeof(Guid);
        }

        private static object DefaultOf(Type t) => t.IsValueType ? Activator.CreateInstance(t) : null;

        public static bool AreEqual(object a, object b)
        {
            if (a == null || b == null) return a == null && b == null;
            if (a is string || b is string || a is Guid || b is Guid)
                return string.Equals(Convert.ToString(a, CultureInfo.InvariantCulture), Convert.ToString(b, CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase);
            if (a is bool || b is bool)
                return ToBool(a) == ToBool(b);
            if (a is DateTime || b is DateTime)
                return Convert.ToDateTime(a, CultureInfo.InvariantCulture) == Convert.ToDateTime(b, CultureInfo.InvariantCulture);
            return Convert.ToDecimal(a, CultureInfo.InvariantCulture) == Convert.ToDecimal(b, CultureInfo.InvariantCulture);
        }

        private static bool ToBool(object v) => v is bool b ? b : Convert.ToDecimal(v, CultureInfo.InvariantCulture) != 0;

        /// <summary>Converts a stored or given value to a property's type.</summary>
        public static object ConvertTo(object value, Type type)
        {
            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null || value is DBNull)
                return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            if (target.IsInstanceOfType(value)) return value;
            if (target.IsEnum) return Enum.Parse(target, Convert.ToString(value, CultureInfo.InvariantCulture), true);
            if (target == typeof(Guid)) return Guid.Parse(value.ToString());
            if (target == typeof(bool) && value is string s) return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase) || s.Equals("Y", StringComparison.OrdinalIgnoreCase);
            if (value is IConvertible) return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
            return value;
        }

        #region SQL where clauses

        private static readonly Regex _clause = new Regex(
            @"^\s*\(?\s*\[?(?<col>[A-Za-z_][A-Za-z0-9_\.]*)\]?\s*(?<op>==|=|!=|<>|>=|<=|>|<|\bnot\s+in\b|\bin\b|\bnot\s+like\b|\blike\b|\bis\s+not\s+null\b|\bis\s+null\b)\s*(?<val>.*?)\s*\)?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>
        /// Tests a row against a plain SQL or dynamic-LINQ where clause: comparisons of a column with a value
        /// (=, ==, !=, &lt;&gt;, &lt;, &gt;, &lt;=, &gt;=, IN, NOT IN, LIKE, IS [NOT] NULL), joined by AND / OR
        /// (AND binds first); @0, @1 ... stand for the given arguments. An empty clause matches every row.
        /// </summary>
        public static bool MatchesWhere(VIPRow row, string where, params object[] args)
        {
            if (string.IsNullOrWhiteSpace(where)) return true;
            return SplitOutside(where, @"\s+or\s+|\s*\|\|\s*").Any(orPart =>
                SplitOutside(orPart, @"\s+and\s+|\s*&&\s*").All(c => MatchesClause(row, c, args ?? new object[0])));
        }

        private static IEnumerable<string> SplitOutside(string text, string separator)
        {
            var parts = new List<string>();
            int depth = 0, start = 0;
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char ch = text[i];
                if (ch == '\'' || ch == '"') quoted = !quoted;
                else if (!quoted && ch == '(') depth++;
                else if (!quoted && ch == ')') depth--;
                else if (!quoted && depth == 0)
                {
                    var m = Regex.Match(text.Substring(i), "^(" + separator + ")", RegexOptions.IgnoreCase);
                    if (m.Success && m.Length > 0)
                    {
                        parts.Add(text.Substring(start, i - start));
                        i += m.Length - 1;
                        start = i + 1;
                    }
                }
            }
            parts.Add(text.Substring(start));
            return parts.Select(p => p.Trim()).Where(p => p.Length > 0);
        }

        private static bool MatchesClause(VIPRow row, string clause, object[] args)
        {
            clause = clause.Trim();
            while (clause.StartsWith("(") && clause.EndsWith(")") && Balanced(clause.Substring(1, clause.Length - 2)))
                clause = clause.Substring(1, clause.Length - 2).Trim();
            if (Regex.IsMatch(clause, @"\s(and|or)\s|&&|\|\|", RegexOptions.IgnoreCase) && !Regex.IsMatch(clause, @"^\S+\s+(not\s+)?in\s*\(", RegexOptions.IgnoreCase))
                return MatchesWhere(row, clause, args);
            if (clause == "1=1" || clause == "1 = 1") return true;
            var m = _clause.Match(clause);
            if (!m.Success) throw new ArgumentException("Unsupported where clause: " + clause);
            var col = m.Groups["col"].Value;
            if (col.Contains(".")) col = col.Substring(col.LastIndexOf('.') + 1);
            var op = Regex.Replace(m.Groups["op"].Value.ToLowerInvariant(), @"\s+", " ");
            var actual = row.Value(col);
            var raw = m.Groups["val"].Value.Trim();
            switch (op)
            {
                case "is null": return actual == null;
                case "is not null": return actual != null;
                case "in":
                case "not in":
                    var list = raw.Trim('(', ')').Split(',').Select(v => Literal(v, args)).ToList();
                    var found = list.Any(v => AreEqual(actual, v));
                    // With a null or absent column NOT IN gives true here, whereas in SQL a NULL
                    // tested with NOT IN is unknown and the row is dropped.
                    return op == "in" ? found : !found;
                case "like":
                case "not like":
                    // Only % and _ act as wildcards here: Regex.Escape turns SQL Server's bracket
                    // classes such as [a-c] into literal text, unlike SQL Server, where they match
                    // one character of the set.
                    var pattern = "^" + Regex.Escape(Convert.ToString(Literal(raw, args))).Replace("%", ".*").Replace("_", ".") + "$";
                    var like = actual != null && Regex.IsMatch(Convert.ToString(actual, CultureInfo.InvariantCulture), pattern, RegexOptions.IgnoreCase);
                    return op == "like" ? like : !like;
            }
            var value = Literal(raw, args);
            // AreEqual counts two nulls as equal, so `col = null`, or `col = @0` with a null
            // argument, matches rows whose column is null or absent. In SQL any comparison with
            // NULL is unknown and drops the row.
            if (op == "=" || op == "==") return AreEqual(actual, value);
            // Likewise a null or absent column tested with != or <> against a value passes here,
            // where SQL would drop the row.
            if (op == "!=" || op == "<>") return !AreEqual(actual, value);
            if (actual == null || value == null) return false;
            int cmp = actual is string || value is string
                ? string.Compare(Convert.ToString(actual, CultureInfo.InvariantCulture), Convert.ToString(value, CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase)
                : actual is DateTime || value is DateTime
                    ? Convert.ToDateTime(actual, CultureInfo.InvariantCulture).CompareTo(Convert.ToDateTime(value, CultureInfo.InvariantCulture))
                    : Convert.ToDecimal(actual, CultureInfo.InvariantCulture).CompareTo(Convert.ToDecimal(value, CultureInfo.InvariantCulture));
            switch (op)
            {
                case ">": return cmp > 0;
                case "<": return cmp < 0;
                case ">=": return cmp >= 0;
                default: return cmp <= 0;
            }
        }

        private static bool Balanced(string s)
        {
            int depth = 0;
            foreach (var ch in s)
            {
                if (ch == '(') depth++;
                if (ch == ')' && --depth < 0) return false;
            }
            return depth == 0;
        }

        private static object Literal(string raw, object[] args)
        {
            raw = raw.Trim();
            if (raw.StartsWith("@") && int.TryParse(raw.Substring(1), out var i)) return args[i];
            if (raw.StartsWith("@"))
            {
                var named = args.OfType<System.Data.IDataParameter>().FirstOrDefault(a => string.Equals(a.ParameterName.TrimStart('@'), raw.Substring(1), StringComparison.OrdinalIgnoreCase));
                if (named != null) return named.Value is DBNull ? null : named.Value;
            }
            if (raw.Length >= 2 && (raw[0] == '\'' || raw[0] == '"')) return raw.Substring(1, raw.Length - 2).Replace("''", "'");
            if (raw.StartsWith("N'")) return raw.Substring(2, raw.Length - 3).Replace("''", "'");
            if (raw.Equals("null", StringComparison.OrdinalIgnoreCase)) return null;
            if (raw.Equals("true", StringComparison.OrdinalIgnoreCase)) return true;
            if (raw.Equals("false", StringComparison.OrdinalIgnoreCase)) return false;
            if (decimal.TryParse(raw, NumberStyles.Any, CultureInfo.InvariantCulture, out var d)) return d;
            return raw;
        }

        #endregion
    }
}
