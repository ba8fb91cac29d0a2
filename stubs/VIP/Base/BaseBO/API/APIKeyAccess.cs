// Stand-in for the ERP framework (VIP.Base.BaseBO.API): an API key's right on a header type, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.API
{
    /// <summary>
    /// What an API key may do with one header type: AccessType is a letter (C create header, V validate,
    /// P process, G generic get, O POST, U PUT, E GET, D DELETE), Access grants or withholds it.
    /// </summary>
    public class APIKeyAccess : VIPBusinessBase<APIKeyAccess>
    {
    }
}
