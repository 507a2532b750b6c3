using System.IO;
using System.Text.Json;

namespace JaldaTra;

/// <summary>
/// Keeps the settings as JSON in the application's data folder of the current user.
/// </summary>
public sealed class PageableGridSettingsManager : IPageableGridSettingsManager
{
	private static readonly string FilePath = Path.Join(AppPaths.AppDataDirectory, "gridSettings.json");

	public PageableGridSettings GetSettings()
	{
		if (!File.Exists(FilePath))
		{
			return new PageableGridSettings();
		}

		try
		{
			return JsonSerializer.Deserialize<PageableGridSettings>(File.ReadAllText(FilePath)) ?? new PageableGridSettings();
		}
		catch (JsonException)
		{
			return new PageableGridSettings();
		}
	}

	public void SetLanguage(string languageCultureCode)
	{
		var settings = this.GetSettings();
		settings.LanguageCultureCode = languageCultureCode;
		Directory.CreateDirectory(AppPaths.AppDataDirectory);
		File.WriteAllText(FilePath, JsonSerializer.Serialize(settings));
	}
}
