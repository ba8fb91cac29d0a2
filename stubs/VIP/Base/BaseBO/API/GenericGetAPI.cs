// Stand-in for the ERP framework (VIP.Base.BaseBO.API): a generic GET an API key may call, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.API
{
    /// <summary>A named generic GET (Code, the last URL segment) granted to an API key.</summary>
    public class GenericGetAPI : VIPBusinessBase<GenericGetAPI>
    {
        /// <summary>The SQL the generic GET runs.</summary>
        public string CustomSQLString { get => Get<string>(); set => Set(value); }
    }
}
