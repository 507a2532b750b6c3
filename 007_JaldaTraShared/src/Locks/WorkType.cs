namespace JaldaTra.Shared.Locks;

/// <summary>
/// Work kinds Utilize, Program and Clear, with Unknown at 3.
/// </summary>
public enum WorkType
{
    Utilize = 0,
    Program = 1,
    Clear   = 2,

    Unknown = 3
}
