// Stand-in for the ERP framework (VIP.Base.BaseBO.EmployeeTransaction): the PriorLearningDictionary business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.EmployeeTransaction
{
    public class PriorLearningDictionary : VIPBusinessBase<PriorLearningDictionary>
    {
        public int PriorLearningDictionaryID { get => Get<int>(); set => Set(value); }
        public static readonly VIPPropertyInfo<string> CodeProperty = new VIPPropertyInfo<string>("Code");
        public string Code { get => Get<string>(); set => Set(value); }
    }
}
