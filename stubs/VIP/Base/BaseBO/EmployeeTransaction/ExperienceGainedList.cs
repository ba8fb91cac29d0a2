// Stand-in for the ERP framework (VIP.Base.BaseBO.EmployeeTransaction): the list of ExperienceGained, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.EmployeeTransaction
{
    public class ExperienceGainedList : VIPBusinessListBase<ExperienceGainedList, ExperienceGained>
    {
    }
}
