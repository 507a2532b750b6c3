namespace JaldaTra.Shared.ProgrammingKeys;

/// <summary>
/// Holds the two-character packet type codes for programming key write tasks as string constants.
/// The constants are not declared in the order of their values.
/// </summary>
public static class ProgrammingKeyWriteTask
{
    public const string ProgrammingKeyWriteTaskPacketTypeBlacklist       = "02";
    public const string ProgrammingKeyWriteTaskPacketTypeDs              = "04";
    public const string ProgrammingKeyWriteTaskPacketTypeKeyProgramming  = "05";
    public const string ProgrammingKeyWriteTaskPacketTypeLockProgramming = "01";
}
