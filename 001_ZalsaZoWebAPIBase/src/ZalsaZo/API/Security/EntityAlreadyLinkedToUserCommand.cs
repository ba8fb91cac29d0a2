/*
 * Tells whether an entity already has a VIP user by reading the first oEntityAlreadyLinkedToUser
 * row with the entity's GenEntityID.
 */
using System.Threading.Tasks;
using ZalsaZo.API.Base;

namespace ZalsaZo.API.Security
{
    public class iEntityAlreadyLinkedToUser : DataAccessInput
    {
        public iEntityAlreadyLinkedToUser(int genEntityID)
        {
            GenEntityID = genEntityID;
        }

        public int GenEntityID { get; set; }
    }

    public class oEntityAlreadyLinkedToUser
    {
        public int GenEntityID { get; set; }
        /// <summary>
        /// This is a plain bool, so an entity with no row reads as not linked (false) rather than
        /// as unknown.
        /// </summary>
        public bool AlreadyLinked { get; set; }
    }

    /// <summary>Whether an entity already has a VIP user.</summary>
    public static class EntityAlreadyLinkedToUserCommand
    {
        public static Task<oEntityAlreadyLinkedToUser> CallEntityAlreadyLinkedToUserCommandAsync(iEntityAlreadyLinkedToUser input)
        {
            return Task.FromResult(DataAccess.Command<oEntityAlreadyLinkedToUser>(input));
        }
    }
}
