/*
 * Holds a document's name, subject and sensitivity ID, with its image content as a string.
 */
namespace ZalsaZo.DalmeNia.Models
{
    public class DocumentsModel
    {
        public string Name { get; set; }
        public string Subject { get; set; }
        public int DocumentSensitivityID { get; set; }
        public string DocumentImage { get; set; }
    }
}
