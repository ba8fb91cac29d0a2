// Stand-in for the ERP framework (VIP.Base.BaseBO.Skills): the list of OFOCategoryType, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Skills
{
    public class OFOCategoryTypeList : VIPBusinessListBase<OFOCategoryTypeList, OFOCategoryType>
    {
    }
}
