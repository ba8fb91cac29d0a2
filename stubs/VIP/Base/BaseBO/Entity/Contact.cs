// Stand-in for the ERP framework (VIP.Base.BaseBO.Entity): an entity's contact detail, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Entity
{
    public class Contact : VIPBusinessBase<Contact>
    {
        public int ContactID { get => Get<int>(); set => Set(value); }
        public int GenEntityID { get => Get<int>(); set => Set(value); }
        public int ContactTypeID { get => Get<int>(); set => Set(value); }
        public string ContactDetail { get => Get<string>(); set => Set(value); }
    }
}
