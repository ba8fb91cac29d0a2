// Stand-in for the ERP framework (VIP.Base.BaseBO.EmployeeTransaction): the cached lookup lists (each call returns a fresh list of the stored rows), written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.EmployeeTransaction
{
    /// <summary>
    /// Twelve lookup properties that hold no state: every read calls FetchAll on the matching list
    /// type, so two reads of one property make two separate FetchAll calls. The last two draw on
    /// the ReadOnly namespace's lists, not this namespace's.
    /// </summary>
    public static class StaticCSLAObjects
    {
        public static VIP.Base.BaseBO.EmployeeTransaction.AffiliationsMembershipBodyList AffiliationsMembershipBodyParameters => VIP.Base.BaseBO.EmployeeTransaction.AffiliationsMembershipBodyList.FetchAll();
        public static VIP.Base.BaseBO.EmployeeTransaction.AffiliationsMembershipTypeList AffiliationsMembershipTypeParameters => VIP.Base.BaseBO.EmployeeTransaction.AffiliationsMembershipTypeList.FetchAll();
        public static VIP.Base.BaseBO.EmployeeTransaction.ExperienceGainedList ExperienceGainedParameters => VIP.Base.BaseBO.EmployeeTransaction.ExperienceGainedList.FetchAll();
        public static VIP.Base.BaseBO.EmployeeTransaction.ExperienceList ExperienceParameters => VIP.Base.BaseBO.EmployeeTransaction.ExperienceList.FetchAll();
        public static VIP.Base.BaseBO.EmployeeTransaction.QualificationDictionaryList QualificationDictionaryParameters => VIP.Base.BaseBO.EmployeeTransaction.QualificationDictionaryList.FetchAll();
        public static VIP.Base.BaseBO.EmployeeTransaction.QualificationTypeList QualificationTypeParameters => VIP.Base.BaseBO.EmployeeTransaction.QualificationTypeList.FetchAll();
        public static VIP.Base.BaseBO.EmployeeTransaction.TrainingDictionaryList TrainingDictionaryParameters => VIP.Base.BaseBO.EmployeeTransaction.TrainingDictionaryList.FetchAll();
        public static VIP.Base.BaseBO.EmployeeTransaction.TrainingTypeList TrainingTypeParameters => VIP.Base.BaseBO.EmployeeTransaction.TrainingTypeList.FetchAll();
        public static VIP.Base.BaseBO.EmployeeTransaction.PriorLearningDictionaryList PriorLearningDictionaryParameters => VIP.Base.BaseBO.EmployeeTransaction.PriorLearningDictionaryList.FetchAll();
        public static VIP.Base.BaseBO.EmployeeTransaction.PriorLearningTypeList PriorLearningTypeParameters => VIP.Base.BaseBO.EmployeeTransaction.PriorLearningTypeList.FetchAll();
        public static VIP.Base.BaseBO.EmployeeTransaction.ReadOnly.ItemsIssuedList ItemsIssuedParameters => VIP.Base.BaseBO.EmployeeTransaction.ReadOnly.ItemsIssuedList.FetchAll();
        public static VIP.Base.BaseBO.EmployeeTransaction.ReadOnly.ItemsIssuedTypeList ItemsIssuedTypeParameters => VIP.Base.BaseBO.EmployeeTransaction.ReadOnly.ItemsIssuedTypeList.FetchAll();
    }
}
