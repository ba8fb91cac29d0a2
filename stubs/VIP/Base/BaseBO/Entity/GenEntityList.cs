// Stand-in for the ERP framework (VIP.Base.BaseBO.Entity): a list of general entities, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Entity
{
    public class GenEntityList : VIPBusinessListBase<GenEntityList, GenEntity>
    {
    }
}
