using JaldaTra.Application.Common;

namespace dalbeNia.wpf.Common
{
    public class LanguageChangedMessage
    {
        private readonly Language _newLanguage;
        private readonly string _newCulture;

        /// <param name="newLanguage">The new language</param>
        public LanguageChangedMessage(Language newLanguage)
        {
            _newLanguage = newLanguage;
            // Derived from the language so both properties agree.
            _newCulture = newLanguage.CultureName();
        }

        /// <param name="newCulture">The new language</param>
        [Obsolete("Use constructor with Language parameter")]
        public LanguageChangedMessage(string newCulture)
        {
            // NewLanguage keeps its default value here, so receivers of this message can rely only
            // on NewCulture.
            _newCulture = newCulture;
        }

        /// <summary>
        /// The new language
        /// </summary>
        public Language NewLanguage => _newLanguage;

        /// <summary>
        /// The new culture
        /// </summary>
        public string NewCulture => _newCulture;
    }
}
