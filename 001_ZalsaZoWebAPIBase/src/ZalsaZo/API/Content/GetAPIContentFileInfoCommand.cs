/*
 * Looks up who submitted a document and what it is linked to: DocumentID selects rows of the
 * oGetAPIContentFileInfo table, and the first match is returned.
 */
using System.Threading.Tasks;
using ZalsaZo.API.Base;

namespace ZalsaZo.API.Content
{
    public class iGetAPIContentFileInfo : DataAccessInput
    {
        public iGetAPIContentFileInfo(int documentID)
        {
            DocumentID = documentID;
        }

        public int DocumentID { get; set; }
    }

    /// <summary>Who submitted a document, and what it is linked to (RelatedTable, RelatedKey).</summary>
    public class oGetAPIContentFileInfo
    {
        public int DocumentID { get; set; }
        public int SubmitterGenEntityID { get; set; }
        public string RelatedTable { get; set; }
        public int? RelatedKey { get; set; }
    }

    public static class GetAPIContentFileInfoCommand
    {
        public static Task<oGetAPIContentFileInfo> CallGetAPIContentFileInfoCommandAsync(iGetAPIContentFileInfo input)
        {
            // When no row matches, the answer keeps its defaults: SubmitterGenEntityID 0, and
            // RelatedTable and RelatedKey null.
            return Task.FromResult(DataAccess.Command<oGetAPIContentFileInfo>(input));
        }
    }
}
