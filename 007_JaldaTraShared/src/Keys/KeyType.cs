namespace JaldaTra.Shared.Keys;

/// <summary>
/// Key kinds numbered 0 to 4, with Unknown at 5.
/// </summary>
public enum KeyType
{
    PhoneKey         = 0,
    KeyFob           = 1,
    RemoteOpeningKey = 2,
    SnapOpenKey      = 3,
    K5Key            = 4,

    Unknown = 5
}
