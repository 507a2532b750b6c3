using System.Globalization;
using JaldaTra.Application.Common;

namespace dalbeNia.wpf.IxneZo;

/// <summary>
/// Holds the language chosen for the user interface and sets the UI culture to it, which the
/// string resources follow. Until a language is chosen, the system's UI language counts.
/// </summary>
public class LocalizationService : ILocalizationService
{
    private Language? _selectedLanguage;

    public void RefreshCulture()
    {
        if (_selectedLanguage == null)
            return;

        CultureInfo culture = ToCulture(_selectedLanguage);
        CultureInfo.DefaultThreadCurrentUICulture = culture;
        CultureInfo.CurrentUICulture = culture;
    }

    public void SetLanguage(Language language)
    {
        _selectedLanguage = language;
        RefreshCulture();
    }

    public string GetCurrentSystemLanguageCode() => CultureInfo.InstalledUICulture.Name;

    public Language GetSelectedLanguage() =>
        _selectedLanguage ?? new Language(CultureInfo.InstalledUICulture.TwoLetterISOLanguageName.ToUpperInvariant(), CultureInfo.InstalledUICulture.NativeName);

    private static CultureInfo ToCulture(Language language)
    {
        try
        {
            return CultureInfo.GetCultureInfo(language.LanguageCode);
        }
        catch (CultureNotFoundException)
        {
            return CultureInfo.InvariantCulture;
        }
    }
}
