/*
 * Answers whether one entity is a family member of another by reading the first oIsFamilyMember
 * row whose GenEntityID and FamilyMemberGenEntityID equal the input's.
 */
using System.Threading.Tasks;
using ZalsaZo.API.Base;

namespace ZalsaZo.API.Employee
{
    public class iIsFamilyMember : DataAccessInput
    {
        public iIsFamilyMember(int genEntityID, int familyMemberGenEntityID)
        {
            GenEntityID = genEntityID;
            FamilyMemberGenEntityID = familyMemberGenEntityID;
        }

        public int GenEntityID { get; set; }
        public int FamilyMemberGenEntityID { get; set; }
    }

    public class oIsFamilyMember
    {
        public int GenEntityID { get; set; }
        public int FamilyMemberGenEntityID { get; set; }
        public bool? IsRelationship { get; set; }
    }

    /// <summary>Whether one entity is a family member of another.</summary>
    public static class IsFamilyMemberCommand
    {
        public static Task<oIsFamilyMember> CallIsFamilyMemberCommandAsync(iIsFamilyMember input)
        {
            // When no row matches, the answer is a fresh oIsFamilyMember, so IsRelationship reads
            // null rather than false.
            return Task.FromResult(DataAccess.Command<oIsFamilyMember>(input));
        }
    }
}
