using dalbeNia.wpf.IxneZo.Common;

using JaldaTra.Shared;
using JaldaTra.Shared.ProgrammingKeys;

namespace dalbeNia.wpf.IxneZo.ProgrammingKeys.Mappers;

/// <summary>
/// Translates a <see cref="ProgrammingKeyState"/> into a localized display string.
/// </summary>
public static class ProgrammingKeysMappers
{
    /// <summary>
    /// A key left in ProgrammingStarted is shown as a programming failure, one left in ClearingStarted as a clearing failure. States without a case fall back to the unlocalized
    /// enum name; an undefined value such as (ProgrammingKeyState)42 shows "42".
    /// </summary>
    public static string ProgrammingKeyStateToLocalizedString(this ProgrammingKeyState state)
        => state switch
        {
            ProgrammingKeyState.ProgrammingStarted => CommonStrings.ProgrammingFailed,
            ProgrammingKeyState.ClearingStarted => CommonStrings.ClearingFailed,
            ProgrammingKeyState.Programmed => SharedStrings.Programmed,
            ProgrammingKeyState.Created => ProgrammingKeysStrings.ProgrammingKeyState_Created,
            ProgrammingKeyState.Cleared => ProgrammingKeysStrings.ProgrammingKeyState_Cleared,
            _ => state.ToString()
        };
}
