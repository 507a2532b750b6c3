namespace JaldaTra.Shared.ProgrammingKeys;

/// <summary>
/// Secret kinds None, SoftSecret, RDL and RDO, with Unknown at 4.
/// </summary>
public enum SecretType
{
    None       = 0,
    SoftSecret = 1,
    RDL        = 2,
    RDO        = 3,

    Unknown = 4
}
