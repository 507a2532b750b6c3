/*
 * Contract for refreshing the culture, setting or reading the selected Language, and reading the
 * current system language code.
 */
using JaldaTra.Application.Common;

namespace dalbeNia.wpf.IxneZo;

public interface ILocalizationService
{
    #region Methods

    void RefreshCulture();

    void SetLanguage(Language language);
    string GetCurrentSystemLanguageCode();

    Language GetSelectedLanguage();

    #endregion
}
