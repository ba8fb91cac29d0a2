// Stand-in for the ERP framework (VIP.Base.BaseBO.API): a generic GET an API key may call, written from its callers.
using System;
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.API
{
    /// <summary>A named generic GET (Code, the last URL segment) granted to an API key.</summary>
    public class GenericGetAPI : VIPBusinessBase<GenericGetAPI>
    {
        public int GenericGetAPIID { get => Get<int>(); set => Set(value); }
        public Guid APIKeyID { get => Get<Guid>(); set => Set(value); }
        public string Code { get => Get<string>(); set => Set(value); }
        /// <summary>The SQL the generic GET runs.</summary>
        public string CustomSQLString { get => Get<string>(); set => Set(value); }
    }
}
