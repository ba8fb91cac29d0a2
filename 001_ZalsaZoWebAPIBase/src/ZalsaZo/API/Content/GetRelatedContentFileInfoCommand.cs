using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using VIP.Base.BaseCsla;
using ZalsaZo.API.Base;

namespace ZalsaZo.API.Content
{
    /// <summary>
    /// The content to look at comes from the first custom SQL: a content table (e.g. "Content.ContentHeader",
    /// whose row ContentHeaderID = DocumentID is taken) or an inline row
    /// "(Select NULL as ContentHeaderID, 'x' as RelatedTable, '1' as RelatedKey, ...)".
    /// </summary>
    public class iGetRelatedContentFileInfo : DataAccessInput
    {
        public iGetRelatedContentFileInfo(int documentID)
        {
            DocumentID = documentID;
        }

        public int DocumentID { get; set; }
    }

    /// <summary>
    /// What a content item is linked to (RelatedTable, RelatedKey): the workflow process, the entity the
    /// linked record belongs to, and the entity that submitted it.
    /// </summary>
    public class oGetRelatedContentFileInfo
    {
        public string RelatedTable { get; set; }
        public string RelatedKey { get; set; }
        public int ProcessID { get; set; }
        public int GenEntityID { get; set; }
        public int SubmitterGenEntityID { get; set; }
    }

    public static class GetRelatedContentFileInfoCommand
    {
        private static readonly Regex _inlineColumn = new Regex(@"(?<val>NULL|'(?:[^']|'')*'|-?\d+)\s+as\s+(?<col>\w+)", RegexOptions.IgnoreCase);

        public static Task<oGetRelatedContentFileInfo> CallGetRelatedContentFileInfoCommandAsync(iGetRelatedContentFileInfo input)
        {
            var source = SourceRows(input).FirstOrDefault();
            if (source == null)
            {
                return Task.FromResult(new oGetRelatedContentFileInfo());
            }

            // The linked record decides; what the content row itself carries fills in the rest.
            var linked = VIPStore.Rows(typeof(oGetRelatedContentFileInfo).Name,
                r => VIPStore.AreEqual(r.Value("RelatedTable"), source.Value("RelatedTable") ?? string.Empty)
                     && VIPStore.AreEqual(r.Value("RelatedKey"), source.Value("RelatedKey") ?? string.Empty)).FirstOrDefault();
            var row = new VIPRow(source);
            if (linked != null)
            {
                foreach (var kv in linked.Where(kv => kv.Value != null))
                {
                    row[kv.Key] = kv.Value;
                }
            }
            return Task.FromResult(DataAccess.Fill<oGetRelatedContentFileInfo>(row));
        }

        private static IEnumerable<VIPRow> SourceRows(iGetRelatedContentFileInfo input)
        {
            var sql = input.CustomSqlList.Select(c => c.SQL).FirstOrDefault() ?? string.Empty;
            if (Regex.IsMatch(sql, @"^\s*\(?\s*select\b", RegexOptions.IgnoreCase))
            {
                var row = new VIPRow();
                foreach (Match m in _inlineColumn.Matches(sql))
                {
                    var raw = m.Groups["val"].Value;
                    row[m.Groups["col"].Value] = raw.Equals("NULL", System.StringComparison.OrdinalIgnoreCase) ? null
                        : raw.StartsWith("'") ? (object)raw.Substring(1, raw.Length - 2).Replace("''", "'")
                        : int.Parse(raw, CultureInfo.InvariantCulture);
                }
                return new[] { row };
            }

            var table = sql.Contains(".") ? sql.Substring(sql.LastIndexOf('.') + 1).Trim() : sql.Trim();
            return VIPStore.Rows(table, r => VIPStore.AreEqual(r.Value(table + "ID"), input.DocumentID));
        }
    }
}
