/*
 * Builds, once on first use, the per-user local application data folder path and the JSON
 * configuration file path inside it.
 */
using System.IO;

public static class AppPaths
{
    private const string USER_CONFIGURATION_FILE = "userConfig.json";
    private const string Ref = "sydeTo";
    private const string ROOT_PATH = "dalbeNiaPlus";

    public static readonly string AppDataDirectory = Path.Join(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), Ref, ROOT_PATH);

    public static readonly string ConfigFilePath = Path.Join(AppDataDirectory, USER_CONFIGURATION_FILE);
}
