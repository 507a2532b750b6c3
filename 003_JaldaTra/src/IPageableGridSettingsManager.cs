namespace JaldaTra;

/// <summary>
/// The user's saved display settings, among them the chosen language.
/// </summary>
public interface IPageableGridSettingsManager
{
	PageableGridSettings GetSettings();

	void SetLanguage(string languageCultureCode);
}
