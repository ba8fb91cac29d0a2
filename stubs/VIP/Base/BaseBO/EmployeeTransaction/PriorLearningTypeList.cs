// Stand-in for the ERP framework (VIP.Base.BaseBO.EmployeeTransaction): the list of PriorLearningType, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.EmployeeTransaction
{
    public class PriorLearningTypeList : VIPBusinessListBase<PriorLearningTypeList, PriorLearningType>
    {
    }
}
