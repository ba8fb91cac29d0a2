// Stand-in for the ERP framework (VIP.Base.BaseBO.Equity): the list of EquityTypeOfEmploymentType, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Equity
{
    public class EquityTypeOfEmploymentTypeList : VIPBusinessListBase<EquityTypeOfEmploymentTypeList, EquityTypeOfEmploymentType>
    {
    }
}
