// Stand-in for the ERP framework (VIP.Base.BaseBO.Entity.ReadOnly): the read-only form of a general entity (same rows
// as the editable one), written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Entity.ReadOnly
{
    public class GenEntity : VIPBusinessBase<GenEntity>
    {
        public int GenEntityID { get => Get<int>(); set => Set(value); }
    }
}
