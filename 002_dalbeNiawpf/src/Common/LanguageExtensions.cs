using JaldaTra.Application.Common;

namespace dalbeNia.wpf.Common
{
    public static class LanguageExtensions
    {
        /// <summary>
        /// The culture name of a language is its language code.
        /// </summary>
        public static string CultureName(this Language language) => language.LanguageCode;
    }
}
