/*
 * Holds a timestamp and a duration in minutes as an immutable value with value equality. Two
 * instances are equal only when their RuntimeType, StatusChangedAt and ActiveDurationMinutes all
 * match. ToString, GetHashCode, Equals and Clone all read the same two fields. Derived types hook
 * in by overriding RuntimeType, AppendFields and Equals.
 */
using System;

#nullable enable

public class DiagnosticsRequest : IEquatable<DiagnosticsRequest>
{
    private readonly DateTime mStatusChangedAt;
    private readonly int mActiveDurationMinutes;

    /// <summary>
    /// Equals compares this and GetHashCode mixes it in, so an instance never equals one with a
    /// different RuntimeType; a derived type must override it to keep that distinction.
    /// </summary>
    protected virtual Type RuntimeType => typeof(DiagnosticsRequest);

    public DiagnosticsRequest(DateTime statusChangedAt, int activeDurationMinutes)
    {
        mStatusChangedAt = statusChangedAt;
        mActiveDurationMinutes = activeDurationMinutes;
    }

    public DateTime StatusChangedAt
    {
        get => mStatusChangedAt;

        init => mStatusChangedAt = value;
    }

    public int ActiveDurationMinutes
    {
        get => mActiveDurationMinutes;

        init => mActiveDurationMinutes = value;
    }

    public override string ToString()
    {
        var sb = new System.Text.StringBuilder();
        sb.Append("DiagnosticsRequest");
        sb.Append(" { ");
        // AppendFields returns true after writing both fields, so a space goes before the closing
        // brace, giving "DiagnosticsRequest { StatusChangedAt = ..., ActiveDurationMinutes = 30
        // }".
        if (AppendFields(sb))
            sb.Append(' ');
        sb.Append('}');
        return sb.ToString();
    }

    protected virtual bool AppendFields(System.Text.StringBuilder builder)
    {
        // Throws InsufficientExecutionStackException instead of overflowing when the stack is
        // nearly exhausted, for example through deeply chained overrides.
        global::System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
        builder.Append("StatusChangedAt = ");
        builder.Append(StatusChangedAt.ToString());
        builder.Append(", ActiveDurationMinutes = ");
        builder.Append(ActiveDurationMinutes.ToString());
        return true;
    }

    public static bool operator != (DiagnosticsRequest? left, DiagnosticsRequest? right)
    {
        return !(left == right);
    }

    public static bool operator ==(DiagnosticsRequest? left, DiagnosticsRequest? right)
    {
        // The reference check covers both-null and same-instance; after it a null left is unequal,
        // and Equals handles a null right.
        if ((object?)left == right) return true;
        if (left is null) return false;
        return left!.Equals(right);
    }

    public override int GetHashCode()
    {
        // Uses the same fields as Equals, so equal instances always produce the same hash.
        return (System.Collections.Generic.EqualityComparer<Type>.Default.GetHashCode(RuntimeType) * -1521134295 + 
            System.Collections.Generic.EqualityComparer<DateTime>.Default.GetHashCode(mStatusChangedAt)) * -1521134295 + 
            System.Collections.Generic.EqualityComparer<int>.Default.GetHashCode(mActiveDurationMinutes);
    }

    public override bool Equals(object? obj) => Equals(obj as DiagnosticsRequest);

    public virtual bool Equals(DiagnosticsRequest? other)
    {
        if((object)this == other) return true;
        if (other is null) return false;
        if (RuntimeType != other.RuntimeType)
            return false;
        if (!System.Collections.Generic.EqualityComparer<DateTime>.Default.Equals(mStatusChangedAt, other.mStatusChangedAt))
            return false;
        return System.Collections.Generic.EqualityComparer<int>.Default.Equals(mActiveDurationMinutes, other.mActiveDurationMinutes);
    }

    public virtual DiagnosticsRequest Clone()
    {
        return new DiagnosticsRequest(this);
    }

    /// <summary>
    /// Copies both fields from original; Clone uses it, and being protected it is reachable from
    /// derived constructors.
    /// </summary>
    protected DiagnosticsRequest(DiagnosticsRequest original)
    {
        mStatusChangedAt = original.mStatusChangedAt;
        mActiveDurationMinutes = original.mActiveDurationMinutes;
    }

    public void Deconstruct(out DateTime statusChangedAt, out int activeDurationMinutes)
    {
        statusChangedAt = this.StatusChangedAt;
        activeDurationMinutes = this.ActiveDurationMinutes;
    }
}
