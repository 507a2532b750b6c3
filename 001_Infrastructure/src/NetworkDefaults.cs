/// <summary>
/// Holds two shared read-only integer settings, fixed at type initialization.
/// </summary>
internal static class NetworkDefaults
{
    public static readonly int MaxRetries = 2;
    public static readonly int Port = 5000;
}
