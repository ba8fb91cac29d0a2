// Stand-in for the ERP framework (VIP.Base.BaseBO.LocalizationDictionary.ReadOnly): one translated text of a
// language, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.LocalizationDictionary.ReadOnly
{
    public class LocalizationDictionaryView : VIPBusinessBase<LocalizationDictionaryView>
    {
        /// <summary>The default (English) text.</summary>
        public string DefaultString { get => Get<string>(); set => Set(value); }
        /// <summary>The text in the language.</summary>
        public string TranslatedString { get => Get<string>(); set => Set(value); }
    }
}
