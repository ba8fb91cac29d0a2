// Stand-in for the ERP framework (VIP.Base.BaseBO.Equity): the list of EquityJobFunctionType, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Equity
{
    public class EquityJobFunctionTypeList : VIPBusinessListBase<EquityJobFunctionTypeList, EquityJobFunctionType>
    {
    }
}
