using JaldaTra.Shared;
using JaldaTra.Shared.Locks;
using System.Runtime.CompilerServices; 

/// <summary>
/// Represents a Lock.
/// </summary>
public partial class LockSummary : IEquatable<LockSummary>
{
    /// <summary>
    /// Gets the type used to decide whether two Locks can be equal.
    /// </summary>
    protected virtual Type GetLockType()
    {
        // A derived type can override this to return its own type. The result also feeds
        // GetHashCode.
        return typeof(LockSummary);
    }

    /// <summary>
    /// Indicates whether the current Lock is not equal to the specified Lock.
    /// </summary>
    /// <param name="left">The first Lock to compare.</param>
    /// <param name="right">The second Lock to compare.</param>
    /// <returns><c>true</c> if the Locks are not equal; otherwise, <c>false</c>.</returns>
    public static bool operator !=(LockSummary? left, LockSummary? right)
    {
        return !(left == right);
    }

    /// <summary>
    /// Indicates whether the current Lock is equal to the specified Lock.
    /// </summary>
    /// <param name="left">The first Lock to compare.</param>
    /// <param name="right">The second Lock to compare.</param>
    /// <returns><c>true</c> if the Locks are equal; otherwise, <c>false</c>.</returns>
    public static bool operator ==(LockSummary? left, LockSummary? right)
    {
        // Treats two nulls as equal before left is dereferenced.
        if (ReferenceEquals(left, right))
        {
            return true;
        }

        if (left is null)
        {
            return false;
        }

        return left.Equals(right);
    }

    /// <inheritdoc/>
    public override int GetHashCode()
    {
        // Combines the same fields in the same order that Equals checks them, so equal Locks hash
        // alike. The products overflow int and wrap only in an unchecked context. A null serial
        // number contributes 0.
        return ((((EqualityComparer<Type>.Default.GetHashCode(GetLockType()) * -1521134295
            + EqualityComparer<Guid>.Default.GetHashCode(id)) * -1521134295
            + EqualityComparer<string>.Default.GetHashCode(name!)) * -1521134295
            + EqualityComparer<string>.Default.GetHashCode(placementCode!)) * -1521134295
            + EqualityComparer<Guid>.Default.GetHashCode(premiseId)) * -1521134295
            + EqualityComparer<string?>.Default.GetHashCode(serialNumber!);
    }
    
    /// <inheritdoc/>
    public override bool Equals(object? obj)
    {
        return Equals(obj as LockSummary);
    }

    /// <inheritdoc/>
    public virtual bool Equals(LockSummary? other)
    {
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        if (other is null)
        {
            return false;
        }

        // The type is checked on both sides so that a LockSummary and an instance reporting another type
        // never compare equal, which keeps equality symmetric.
        if (GetLockType() != other.GetLockType())
        {
            return false;
        }

        if (!EqualityComparer<Guid>.Default.Equals(id, other.id))
        {
            return false;
        }

        if (!EqualityComparer<string>.Default.Equals(name, other.name))
        {
            return false;
        }

        if (!EqualityComparer<string>.Default.Equals(placementCode, other.placementCode))
        {
            return false;
        }

        if (!EqualityComparer<Guid>.Default.Equals(premiseId, other.premiseId))
        {
            return false;
        }

        // This is an ordinal, case-sensitive comparison. Two null serial numbers are equal, and
        // null and a value are not.
        if (!EqualityComparer<string>.Default.Equals(serialNumber, other.serialNumber))
        {
            return false;
        }

        return true;
    }
}
