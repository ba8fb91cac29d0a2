// Stand-in for the ERP framework (VIP.Base.BaseBO.Common): a currency, keyed by its code (Ccy), written from its
// callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Common
{
    public class Currency : VIPBusinessBase<Currency>
    {
        public string Ccy { get => Get<string>(); set => Set(value); }
        public override string GetKeyFieldName() => "Ccy";
    }
}
