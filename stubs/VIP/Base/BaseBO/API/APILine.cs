// Stand-in for the ERP framework (VIP.Base.BaseBO.API): one API line (a JSON record of a header), written from its callers.
using System;
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.API
{
    public class APILine : VIPBusinessBase<APILine>
    {
        public Guid APILineID { get => Get<Guid>(); set => Set(value); }
        public string LineData { get => Get<string>(); set => Set(value); }
        /// <summary>C(aptured), V(alidated), P(rocessed), E(rror), K (complete).</summary>
        public string Status { get => Get<string>(); set => Set(value); }
    }
}
