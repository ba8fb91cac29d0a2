// Stand-in for the ERP framework (VIP.Base.BaseBO.Entity): an entity's contact details, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Entity
{
    public class ContactList : VIPBusinessListBase<ContactList, Contact>
    {
    }
}
