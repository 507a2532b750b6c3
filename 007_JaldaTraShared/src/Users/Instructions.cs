namespace JaldaTra.Shared.Users;

/// <summary>
/// Instruction targets Manager, WebPortal and Mobile, with Unknown at 3.
/// </summary>
public enum Instructions
{
    Manager   = 0,
    WebPortal = 1,
    Mobile    = 2,

    Unknown = 3
}
