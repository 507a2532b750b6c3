/*
 * Explicit values put Connecting, Programming and Done at 1 to 3 and Transferring at 4, so zero
 * names no member.
 */
namespace dalbeNia.wpf.IxneZo.Common.Enums;

public enum ProgrammingState
{
    Transferring = 4,
    Connecting = 1,
    Programming = 2,
    Done = 3
}
