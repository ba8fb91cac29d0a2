// Stand-in for the ERP framework (VIP.Base.BaseBO.API): one audit record of an API call, written from its callers.
using System;
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.API
{
    public class APIAuditLog : VIPBusinessBase<APIAuditLog>
    {
        public int APIAuditLogID { get => Get<int>(); set => Set(value); }
        public Guid APIKeyID { get => Get<Guid>(); set => Set(value); }
        public string APIType { get => Get<string>(); set => Set(value); }
        public string IPAddress { get => Get<string>(); set => Set(value); }
        public string URL { get => Get<string>(); set => Set(value); }
        public string RequestBody { get => Get<string>(); set => Set(value); }
        public string Status { get => Get<string>(); set => Set(value); }
        public string CustomSQLString { get => Get<string>(); set => Set(value); }
        public DateTime EffectiveDate { get => Get<DateTime>(); set => Set(value); }
    }
}
