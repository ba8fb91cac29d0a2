/*
 * Checks whether an entity reports to the impersonated entity: the first
 * oAccessEntityReportsToImpersonatedEntity row matching both IDs is returned, and its
 * CanAccessEntity flag carries the answer.
 */
using System.Threading.Tasks;
using ZalsaZo.API.Base;

namespace ZalsaZo.API.Security
{
    public class iAccessEntityReportsToImpersonatedEntity : DataAccessInput
    {
        /// <summary>
        /// The impersonated entity is the first argument and the entity to reach is the second;
        /// both are matched as columns of the row.
        /// </summary>
        public iAccessEntityReportsToImpersonatedEntity(int impersonatedGenEntityID, int genEntityID)
        {
            ImpersonatedGenEntityID = impersonatedGenEntityID;
            GenEntityID = genEntityID;
        }

        public int ImpersonatedGenEntityID { get; set; }
        public int GenEntityID { get; set; }
    }

    public class oAccessEntityReportsToImpersonatedEntity
    {
        public int ImpersonatedGenEntityID { get; set; }
        public int GenEntityID { get; set; }
        public bool? CanAccessEntity { get; set; }
    }

    /// <summary>Whether an entity reports to the impersonated entity, so that it may be reached.</summary>
    public static class AccessEntityReportsToImpersonatedEntityCommand
    {
        public static Task<oAccessEntityReportsToImpersonatedEntity> CallAccessEntityReportsToImpersonatedEntityCommandAsync(iAccessEntityReportsToImpersonatedEntity input)
        {
            // When no row matches both IDs, CanAccessEntity stays null rather than false, because
            // the answer is a freshly created object.
            return Task.FromResult(DataAccess.Command<oAccessEntityReportsToImpersonatedEntity>(input));
        }
    }
}
