/// <summary>
/// Keys of the Coupling section of appsettings.json.
/// </summary>
internal static class Coupling
{
    public const string ServerAccessKey = "Coupling:ServerAccessKey";
    public const string GuidId = "Coupling:GuidId";
}
