// Stand-in for the ERP framework (VIP.Base.BaseBO.API): the API header business object, written from its callers.
using System;
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.API
{
    public class APIHeader : VIPBusinessBase<APIHeader>
    {
        public Guid APIHeaderID { get => Get<Guid>(); set => Set(value); }
        public int APIHeaderTypeID { get => Get<int>(); set => Set(value); }
        /// <summary>C(reate) or U(pdate).</summary>
        public string Action { get => Get<string>(); set => Set(value); }
        public string Status { get => Get<string>(); set => Set(value); }
        public int CreatedByVIPUserID { get => Get<int>(); set => Set(value); }
        public APILineList APILineItems => Children<APILineList>("APIHeaderID");
    }
}
