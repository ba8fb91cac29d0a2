// Stand-in for the ERP framework (VIP.Base.BaseBO.API.ReadOnly): the read-only API header type, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.API.ReadOnly
{
    /// <summary>Shares its rows with the editable API header type.</summary>
    public class APIHeaderType : VIPBusinessBase<APIHeaderType>
    {
        public int APIHeaderTypeID { get => Get<int>(); set => Set(value); }
        public string Code { get => Get<string>(); set => Set(value); }
    }
}
