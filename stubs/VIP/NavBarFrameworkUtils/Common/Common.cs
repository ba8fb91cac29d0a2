// Stand-in for the ERP framework (VIP.NavBarFrameworkUtils.Common): the localizer contract and its text categories,
// written from their callers.
using System;

namespace VIP.NavBarFrameworkUtils.Common
{
    /// <summary>The kind of text a localizer is asked for.</summary>
    public enum CategoryType
    {
        Custom,
        SwaggerStrings
    }

    /// <summary>Turns the framework's texts into the signed-in user's language.</summary>
    public interface ILocalizer
    {
        string FindShortcut(string collectionName, string itemName);
        string GetLocalised(CategoryType cattype, Type CategoryType, string defaultString);
        string GetLocalised(CategoryType cattype, object CategoryDef, string defaultString);
        string GetLocalised(CategoryType cattype, string Category, string SubItem, string defaultString);
        string GetLocalised(CategoryType cattype, string Category, string defaultString);
        string GetLocalised(CategoryType cattype, string defaultString);
        bool SetLanguage(object LanguageId);
        string GetSkinUnlocalised(string translatedString);
    }
}
