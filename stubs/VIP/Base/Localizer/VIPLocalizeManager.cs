// Stand-in for the ERP framework (VIP.Base.Localizer): the framework's own localizer, written from its callers. The
// framework's texts (VIPResLocalizer) are English here and no skin renames them, so each text is its default.
using System;
using VIP.NavBarFrameworkUtils.Common;

namespace VIP.Base.Localizer
{
    public class VIPLocalizeManager
    {
        private bool _initialized;

        public void Intialize()
        {
            _initialized = true;
        }

        public string GetLocalised(CategoryType cattype, Type CategoryType, string defaultString) => Text(defaultString);

        public string GetLocalised(CategoryType cattype, object CategoryDef, string defaultString) => Text(defaultString);

        public string GetLocalised(CategoryType cattype, string Category, string SubItem, string defaultString) => Text(defaultString);

        public string GetLocalised(CategoryType cattype, string Category, string defaultString) => Text(defaultString);

        public string GetLocalised(CategoryType cattype, string defaultString) => Text(defaultString);

        /// <summary>The text before any skin renamed it; no skin is applied here.</summary>
        public string GetSkinUnlocalised(string translatedString) => Text(translatedString);

        private string Text(string text)
        {
            if (!_initialized)
            {
                throw new InvalidOperationException("The localize manager is not initialised.");
            }
            return text;
        }
    }
}
