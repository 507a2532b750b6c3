namespace JaldaTra.Shared.NetworkModules;

/// <summary>
/// Pinning mode checks nothing, the public key, the domain, or both. Unknown is 4.
/// </summary>
public enum NetworkModulePinningMode
{
    None                    = 0,
    PublicKeyCheck          = 1,
    DomainCheck             = 2,
    PublicKeyAndDomainCheck = 3,

    Unknown = 4
}
