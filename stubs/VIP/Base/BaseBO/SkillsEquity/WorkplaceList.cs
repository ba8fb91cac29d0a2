// Stand-in for the ERP framework (VIP.Base.BaseBO.SkillsEquity): the list of Workplace, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.SkillsEquity
{
    public class WorkplaceList : VIPBusinessListBase<WorkplaceList, Workplace>
    {
    }
}
