// Stand-in for the ERP business-object framework (VIP.*): the business-object interfaces, written from the
// project's callers. The framework itself is not to be had; see README.md.
using System;
using System.Collections;
using VIP.NavBarFrameworkUtils.FrameworkCommon;

namespace VIP.BaseInterfaces.BaseBO.Base
{
    public interface IVIPPropertyInfo
    {
        string Name { get; }
        string FriendlyName { get; }
    }

    public interface IVIPPropertyInfoItem
    {
        string PropertyName { get; }
        IVIPPropertyInfo OwnerProperty { get; }
    }

    public interface IVIPPropertyInfoList
    {
        IVIPPropertyInfoItem GetPropInfo(string propertyName);
    }

    public interface IVIPBusinessReadOnlyCommon
    {
        IVIPPropertyInfoList PropInfo { get; }
        object GetRealPropertyValue(string propertyName, bool throwOnMissing = false);
    }

    public interface IVIPBusinessCommon : IVIPBusinessReadOnlyCommon
    {
        bool IsNew { get; }
        bool IsDeleted { get; }
        bool IsValid { get; }
        Csla.Validation.BrokenRulesCollection BrokenRulesCollection { get; }
        void SetRealPropertyValue(string propertyName, object value, bool throwOnMissing = false);
        eFieldAccess GetAccess(string propertyName);
        string GetKeyFieldName();
        object GetKeyValue();
        string GetObjectName();
        void Delete();
        void DeleteChildren();
        void RecheckAllRules();
        void SaveCurrent(ref IVIPBusinessCommon current);
    }

    public interface IVIPBusinessReadOnlyCommonList : IList
    {
        IVIPBusinessReadOnlyCommonList FilterCond(string propertyName, object value, bool ignoreCase = false);
    }
}

namespace VIP.Base.BaseBO.Common
{
    using VIP.Base.BaseCsla;
    using VIP.BaseInterfaces.BaseBO.Base;

    public interface IVIPBusinessCommonList : IList
    {
        Type ChildObjectType { get; }
        bool IsValid { get; }
        IVIPBusinessCommon AddNewBase();
        object GetByKeyValue(object key);
        object GetByQuery(QueryConditions conditions);
        void RecheckAllRules();
        object SaveList();
    }
}

namespace VIP.NavBarFrameworkUtils.FrameworkCommon
{
    /// <summary>How a user may reach a field: None means no restriction.</summary>
    public enum eFieldAccess
    {
        None
    }
}
