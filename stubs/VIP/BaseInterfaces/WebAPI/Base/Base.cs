// Stand-in for the ERP framework's Web API interfaces (VIP.BaseInterfaces.WebAPI.Base): the result, rule-collection
// and rule interfaces that the project's ResultModel, PropertyRulesCollectionModel and BusinessRuleModel implement,
// written from their callers.
using System.Collections.Generic;

namespace VIP.BaseInterfaces.WebAPI.Base
{
    public interface IBusinessRuleModel
    {
        string Message { get; set; }
    }

    public interface IPropertyRulesCollectionModel
    {
        string PropertyName { get; set; }
        string PropertyFriendlyName { get; set; }
        List<IBusinessRuleModel> ErrorRulesCollection { get; set; }
        List<IBusinessRuleModel> WarningRulesCollection { get; set; }
        List<IBusinessRuleModel> SuccessRulesCollection { get; set; }
    }

    public interface IResultModel
    {
        bool Success { get; set; }
        List<IPropertyRulesCollectionModel> BusinessRules { get; set; }
        dynamic Data { get; set; }
        string Message { get; set; }
        bool ContainsErrorRules();
        bool ContainsWarningRules();
        string GetResultStatus();
    }
}
