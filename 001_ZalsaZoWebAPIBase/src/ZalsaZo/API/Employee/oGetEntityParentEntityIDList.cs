using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VIP.Base.BaseCsla;
using ZalsaZo.API.Base;

namespace ZalsaZo.API.Employee
{
    public class iGetEntityParentEntityID : DataAccessInput
    {
        /// <summary>The entity whose parent is asked for.</summary>
        public int GenEntityID { get; set; }
    }

    /// <summary>The parent entity (GenEntityID) of an entity (ChildGenEntityID), e.g. the entity a clone was made from.</summary>
    public class oGetEntityParentEntityID
    {
        public int ChildGenEntityID { get; set; }
        public int? GenEntityID { get; set; }
    }

    public class oGetEntityParentEntityIDList : List<oGetEntityParentEntityID>
    {
        public static Task<oGetEntityParentEntityIDList> GetoGetEntityParentEntityIDListAsync(iGetEntityParentEntityID input, bool ignoreCache = false)
        {
            var list = new oGetEntityParentEntityIDList();
            list.AddRange(VIPStore.Rows(typeof(oGetEntityParentEntityID).Name,
                    r => VIPStore.AreEqual(r.Value(nameof(oGetEntityParentEntityID.ChildGenEntityID)), input.GenEntityID))
                .Select(DataAccess.Fill<oGetEntityParentEntityID>));
            return Task.FromResult(list);
        }
    }
}
