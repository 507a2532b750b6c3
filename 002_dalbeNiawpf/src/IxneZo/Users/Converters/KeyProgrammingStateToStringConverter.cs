/*
 * Turns a key's programming state into the display text for a WPF binding, and only converts one
 * way. Each known state maps to a text from the shared or common string resources. A bound value
 * that is not a programming state is passed over without changing the target, and a state with no
 * listed mapping throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using dalbeNia.wpf.IxneZo.Common;
using JaldaTra.Shared;
using JaldaTra.Shared.Keys;

namespace dalbeNia.wpf.IxneZo.Users.Converters;

internal sealed class KeyProgrammingStateToStringConverter : IValueConverter
{
    public object Convert(
        object value,
        Type targetType,
        object parameter,
        CultureInfo culture)
    {
        // This also covers null: Binding.DoNothing makes WPF keep the target's current value
        // instead of showing an empty or wrong text.
        if (value is not KeyProgrammingState programmingState)
            return Binding.DoNothing;

        // Two states, MemoryFull and PacketsCannotBeCreated, map to the same memory-full text. Any
        // enum value added later throws here until it gets its own arm.
        var to = programmingState switch
        {
            KeyProgrammingState.Draft => SharedStrings.Draft,
            KeyProgrammingState.PacketsCreated => SharedStrings.ProgrammingPrepared,
            KeyProgrammingState.PacketsRetrieved => SharedStrings.ProgrammingPending,
            KeyProgrammingState.Programmed => SharedStrings.Programmed,
            KeyProgrammingState.ProgrammingStarted => SharedStrings.ProgrammingIncomplete,
            KeyProgrammingState.New => SharedStrings.New,
            KeyProgrammingState.ClearingStarted => CommonStrings.KeyProgrammingStateClearingStarted,
            KeyProgrammingState.ClearingSuccessful => CommonStrings.KeyProgrammingStateClearingSuccessful,
            KeyProgrammingState.ClearingFailed => CommonStrings.KeyProgrammingStateClearingFailed,
            KeyProgrammingState.ProgrammingFailed => CommonStrings.ProgrammingFailed,
            KeyProgrammingState.MemoryFull => CommonStrings.KeyProgrammingStateMemoryFull,
            KeyProgrammingState.PacketsCannotBeCreated => CommonStrings.KeyProgrammingStateMemoryFull,
            _ => throw new ArgumentOutOfRangeException(nameof(programmingState))
        };

        return to;
    }

    public object ConvertBack(
        object value,
        Type targetType,
        object parameter,
        CultureInfo culture)
    {
        // Converting back throws, so this converter only fits one-way bindings.
        throw new NotImplementedException();
    }
}
