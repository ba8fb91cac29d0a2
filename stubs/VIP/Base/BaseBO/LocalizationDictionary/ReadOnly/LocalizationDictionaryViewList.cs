// Stand-in for the ERP framework (VIP.Base.BaseBO.LocalizationDictionary.ReadOnly): the translated texts of one
// language, written from its callers.
using System.Linq;
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.LocalizationDictionary.ReadOnly
{
    public class LocalizationDictionaryViewList : VIPBusinessListBase<LocalizationDictionaryViewList, LocalizationDictionaryView>
    {
        public static LocalizationDictionaryViewList GetLocalizationDictionaryViewListWithLanguage(int languageTypeID)
        {
            return FetchAll(r => VIPStore.AreEqual(r.Value("LanguageTypeID"), languageTypeID));
        }

        /// <summary>The translation of a default text, or null when the language has none.</summary>
        public string FindLocalizationString(string defaultString)
        {
            return this.FirstOrDefault(t => t.DefaultString == defaultString)?.TranslatedString;
        }
    }
}
