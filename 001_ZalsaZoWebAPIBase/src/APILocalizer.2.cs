/*
 * Implements ILocalizer mostly by passing each lookup to one VIPLocalizeManager held in a static
 * field and shared by all instances. Swagger strings looked up by category and sub-item take a
 * different route: they are read from a per-instance cache of translation lists, keyed by the
 * current identity's language ID. If the user has no IVIPIdentity with a valid language, or no
 * translation is found, the default string is returned. Shortcuts always come back null, and
 * language switching is refused.
 */
using VIP.Base.BaseCsla.Authentication;
using VIP.Base.BaseBO.Common.ReadOnly;
using VIP.Base.Localizer;
using VIP.NavBarFrameworkUtils.Common;
using System;
using System.Collections.Specialized;
using VIP.BaseInterfaces.DataTypes;
using VIP.Base.BaseCsla;

namespace ZalsaZo.WebAPI.Base
{
    public class APILocalizer : ILocalizer
    {
        /// <summary>
        /// Every constructor call replaces this shared manager with a newly initialized one, while
        /// the property below only creates one when it is still null.
        /// </summary>
        static VIPLocalizeManager _vipLocalizeManager = null;
        /// <summary>
        /// Maps a LanguageTypeID value to its LocalizationDictionaryViewList. It is created on
        /// first use in GetLocalizedString and kept for the life of the instance.
        /// </summary>
        private HybridDictionary _localizationLanguageDictionary = null;
        /// <summary>
        /// Static, so cache reads and loads are serialized across all instances, even though each
        /// instance has its own dictionary.
        /// </summary>
        private static object _localizationObjectLock = new object();

        public APILocalizer()
        {
            _vipLocalizeManager = new VIPLocalizeManager();
            _vipLocalizeManager.Intialize();

        }

        /// <summary>
        /// Lazy access, so the delegating methods work even before any instance has been
        /// constructed.
        /// </summary>
        public static VIPLocalizeManager VipLocalizeManager
        {
            get
            {
                if (_vipLocalizeManager == null)
                {
                    _vipLocalizeManager = new VIPLocalizeManager();
                    _vipLocalizeManager.Intialize();
                }
                return _vipLocalizeManager;
            }

        }

        /// <summary>
        /// Always null; no shortcut lookup is done.
        /// </summary>
        public string FindShortcut(string collectionName, string itemName)
        {
            return null;
        }
        
        public string GetLocalised(CategoryType cattype, Type CategoryType, string defaultString)
        {           
            return VipLocalizeManager.GetLocalised(cattype, CategoryType, defaultString);
        }

        public string GetLocalised(CategoryType cattype, object CategoryDef, string defaultString)
        {
            return VipLocalizeManager.GetLocalised(cattype, CategoryDef, defaultString);
        }

        public string GetLocalised(CategoryType cattype, string Category, string SubItem, string defaultString)
        {
            // this causes a bug where localized strings are returned - ensure we only override Swagger for this bug
            if (cattype == CategoryType.SwaggerStrings) 
                return GetLocalizedString(defaultString);
            else 
                return VipLocalizeManager.GetLocalised(cattype, Category, SubItem, defaultString);
        }

        /// <summary>
        /// Example: for language 2 and "Name", the first call loads and stores the list for 2 and
        /// later calls reuse it. If the list yields null or empty, "Name" is returned. The
        /// dictionary itself is created outside the lock.
        /// </summary>
        private string GetLocalizedString(string defaultString)
        {
            if (_localizationLanguageDictionary == null) 
                _localizationLanguageDictionary = new HybridDictionary();

            if (Csla.ApplicationContext.User.Identity is IVIPIdentity && StaticAuth.Identity.LanguageTypeID.HasValidValue())
            {

                lock (_localizationObjectLock)
                {
                    if (!_localizationLanguageDictionary.Contains(StaticAuth.Identity.LanguageTypeID.Value))
                    {
                        _localizationLanguageDictionary[StaticAuth.Identity.LanguageTypeID.Value] = LocalizationDictionaryViewList.GetLocalizationDictionaryViewListWithLanguage(StaticAuth.Identity.LanguageTypeID.Value);
                    }
                    var dict = _localizationLanguageDictionary[StaticAuth.Identity.LanguageTypeID.Value] as LocalizationDictionaryViewList;
                    string translatedstring = dict.FindLocalizationString(defaultString, 0, -1);
                    return !string.IsNullOrEmpty(translatedstring) ? translatedstring : defaultString;
                }
            }
            else
                return defaultString;

        }

        public string GetLocalised(CategoryType cattype, string Category, string defaultString)
        {
            return VipLocalizeManager.GetLocalised(cattype, Category, defaultString);           
        }

        public string GetLocalised(CategoryType cattype, string defaultString)
        {
            return VipLocalizeManager.GetLocalised(cattype, defaultString);
        }

        /// <summary>
        /// Not supported; the language comes only from the signed-in identity.
        /// </summary>
        public bool SetLanguage(object LanguageId)
        {
            throw new NotSupportedException();
        }
        public string GetSkinUnlocalised(string translatedString)
        {
            return VipLocalizeManager.GetSkinUnlocalised(translatedString);
        }
    }
}
