// Stand-in for the ERP framework (VIP.Base.BaseBO.EmployeeTransaction): the list of QualificationDictionary, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.EmployeeTransaction
{
    public class QualificationDictionaryList : VIPBusinessListBase<QualificationDictionaryList, QualificationDictionary>
    {
    }
}
