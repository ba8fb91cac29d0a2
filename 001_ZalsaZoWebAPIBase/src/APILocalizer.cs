using System;
using System.Collections.Specialized;

using Csla;

using VIP.NavBarFrameworkUtils.Common;
using VIP.Base.Localizer;
using VIP.Base.BaseCsla.Authentication;

using VIP.Base.BaseBO.LocalizationDictionary.ReadOnly;
using VIP.Base.BaseCsla;

namespace ZalsaZo.WebAPI.Base
{
    /// <summary>
    /// A minimum implementation of <see cref="ILocalizer" /> that is used by the API in the implementation of Validation,
    /// Business Rules logic.  This API implementation is designed to support null localization tables and default to English
    /// </summary>
    public class APILocalizer : ILocalizer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="APILocalizer"/> class.
        /// </summary>
        public APILocalizer()
        {
            // Each construction replaces and re-initialises the static manager, so all instances
            // share the most recently created one.
            _vipLocalizeManager = new VIPLocalizeManager();
            _vipLocalizeManager.Intialize();   
        }

        private static VIPLocalizeManager _vipLocalizeManager = null;

        /// <summary>
        /// Return a VipLocalizeManager link
        /// </summary>
        /// <value></value>
        public static VIPLocalizeManager VipLocalizeManager
        {
            get
            {
                // Created on first use when no instance has been constructed yet.
                if (_vipLocalizeManager == null)
                {
                    _vipLocalizeManager = new VIPLocalizeManager();
                    _vipLocalizeManager.Intialize();
                }

                return _vipLocalizeManager;
            }
        }

        /// <summary>
        /// Get a shortcut key
        /// </summary>
        /// <param name="collectionName">Name of the Category</param>
        /// <param name="itemName">Name of the item</param>
        /// <returns>Shortcut Key</returns>
        public string FindShortcut(string collectionName, string itemName)
        {
            // Shortcuts are not supported, so this always returns null.
            return null;
        }

        /// <summary>
        /// Gets the localised string 
        /// </summary>
        /// <param name="cattype">Category Type</param>
        /// <param name="CategoryType">Category Notation</param>
        /// <param name="defaultString">Default string if string requested cannot be found</param>
        /// <returns>Translated string</returns>
        public string GetLocalised(CategoryType cattype, Type CategoryType, string defaultString)
        {
            return VipLocalizeManager.GetLocalised(cattype, CategoryType, defaultString);
        }

        /// <summary>
        /// Gets the localised string 
        /// </summary>
        /// <param name="cattype">Category Type</param>
        /// <param name="CategoryDef">Category Notation</param>
        /// <param name="defaultString">Default string if string requested cannot be found</param>
        /// <returns>Translated string</returns>
        public string GetLocalised(CategoryType cattype, object CategoryDef, string defaultString)
        {
            return VipLocalizeManager.GetLocalised(cattype, CategoryDef, defaultString);
        }

        /// <summary>
        /// Gets the localised string 
        /// </summary>
        /// <param name="cattype">Category Type</param>
        /// <param name="Category">Category Name</param>
        /// <param name="SubItem">Fieldname</param>
        /// <param name="defaultString">Default string if string requested cannot be found</param>
        /// <returns>Translated string</returns>
        public string GetLocalised(CategoryType cattype, string Category, string SubItem, string defaultString)
        {

            // Only Custom strings go through the per-language dictionary. Every other category is
            // resolved by the manager.
            if (cattype.Equals(CategoryType.Custom))
            {
                return GetLocalizedString(defaultString);
            }
            else
            {
                // Otherwise pass through to VIPLocalizeManager so that VIPResLocalizer is used.
                return VipLocalizeManager.GetLocalised(cattype, Category, SubItem, defaultString);
            }
        }

        /// <summary>
        /// Method to support translation request with custom provide
        /// </summary>
        /// <param name="defaultString">Default string if string requested cannot be found</param>
        /// <returns>Translated string</returns>
        private string GetLocalizedString(string defaultString)
        {
            // Returns defaultString when the user is not an IVIPIdentity, has no valid language,
            // or the lookup gives an empty string.
            string result = defaultString;
            string result2 = string.Empty;
            if (_localizationLanguageDictionary == null)
            {
                _localizationLanguageDictionary = new HybridDictionary();
            }

            // The identity type is checked on ApplicationContext.User, but the language is read
            // from StaticAuth.Identity.
            if (ApplicationContext.User.Identity is IVIPIdentity && StaticAuth.Identity.LanguageTypeID.HasValidValue())
            {
                // The lock is static and shared by all instances. It covers both loading a
                // language and reading from it.
                lock (_localizationObjectLock)
                {
                    if (!_localizationLanguageDictionary.Contains(StaticAuth.Identity.LanguageTypeID.Value))
                    {
                        // Each language's dictionary is loaded once per instance and then reused.
                        _localizationLanguageDictionary[StaticAuth.Identity.LanguageTypeID.Value] = LocalizationDictionaryViewList.GetLocalizationDictionaryViewListWithLanguage(StaticAuth.Identity.LanguageTypeID.Value);
                    }

                    result2 = (_localizationLanguageDictionary[StaticAuth.Identity.LanguageTypeID.Value] as LocalizationDictionaryViewList).FindLocalizationString(defaultString);
                    result = ((!string.IsNullOrEmpty(result2)) ? result2 : defaultString);
                }
            }
            else
            {
                return defaultString;
            }

            return result;
        }

        /// <summary>
        /// Gets the localised string 
        /// </summary>
        /// <param name="cattype">Category Type</param>
        /// <param name="Category">Category Name</param>
        /// <param name="defaultString">Default string if string requested cannot be found</param>
        /// <returns>Translated string</returns>
        public string GetLocalised(CategoryType cattype, string Category, string defaultString)
        {
            return VipLocalizeManager.GetLocalised(cattype, Category, defaultString);
        }

        /// <summary>
        /// Gets the localised string 
        /// </summary>
        /// <param name="cattype">Category Type</param>
        /// <param name="defaultString">Default string if string requested cannot be found</param>
        /// <returns>Translated string</returns>
        public string GetLocalised(CategoryType cattype, string defaultString)
        {
            return VipLocalizeManager.GetLocalised(cattype, defaultString);
        }

        /// <summary>
        /// Set the localisation language
        /// </summary>
        /// <param name="LanguageId">The Language objects ID value required.</param>
        /// <returns>True if success</returns>
        public bool SetLanguage(object LanguageId)
        {
            // The language comes from the signed-in identity, so it cannot be set here.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets the un-localised string 
        /// </summary>
        /// <param name="translatedString">Translated string</param>
        /// <returns>Un-localised string</returns>
        public string GetSkinUnlocalised(string translatedString)
        {
            return VipLocalizeManager.GetSkinUnlocalised(translatedString);
        }

        /// <summary>
        /// Keyed by language type id. The cache is per instance, so a new localizer reloads every
        /// language it is asked for.
        /// </summary>
        private HybridDictionary _localizationLanguageDictionary;
        private static Object _localizationObjectLock = new object();
    }
}
