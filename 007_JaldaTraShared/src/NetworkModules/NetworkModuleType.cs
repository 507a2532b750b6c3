namespace JaldaTra.Shared.NetworkModules;

/// <summary>
/// Network module models N500 and N501, with Unknown at 2.
/// </summary>
public enum NetworkModuleType
{
    N500 = 0,
    N501 = 1,

    Unknown = 2
}
