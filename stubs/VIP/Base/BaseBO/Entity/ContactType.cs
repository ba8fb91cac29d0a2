// Stand-in for the ERP framework (VIP.Base.BaseBO.Entity): the contact type lookup, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Entity
{
    public class ContactType : VIPBusinessBase<ContactType>
    {
        public string Code { get => Get<string>(); set => Set(value); }
        public static ContactType GetContactType(int id) => Fetch(id);
    }
}
