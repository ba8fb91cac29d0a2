// Stand-in for the ERP framework (VIP.Base.BaseBO.Employee): the list of NatureOfContract, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Employee
{
    public class NatureOfContractList : VIPBusinessListBase<NatureOfContractList, NatureOfContract>
    {
    }
}
