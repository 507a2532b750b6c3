/*
 * Reinterprets memory that holds one type as another type without copying it, using Unsafe and
 * MemoryMarshal.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal sealed class SpanHelper
{
    internal static ReadOnlySpan<TTo> CreateReadOnlySpan<TFrom, TTo>(in TFrom source, int length)
    {
        // The length counts TTo elements starting at source, and nothing checks that range against
        // the real size of source.
        return MemoryMarshal.CreateReadOnlySpan(in Unsafe.As<TFrom, TTo>(ref Unsafe.AsRef<TFrom>(in source)), length);
    }

    internal static ref TTo ElementRef<TFrom, TTo>(ref TFrom source, int index)
    {
        // The index steps in TTo-sized units from source.
        return ref Unsafe.Add(ref Unsafe.As<TFrom, TTo>(ref source), index);
    }
}
