namespace JaldaTra.Shared.Licenses;

/// <summary>
/// Two license types numbered 0 and 1, plus Unknown at 2.
/// </summary>
public enum LicenseType
{
    Type1 = 0,
    Type2 = 1,

    Unknown = 2
}
