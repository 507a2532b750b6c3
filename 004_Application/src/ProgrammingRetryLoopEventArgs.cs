/*
 * Carries the reason and optional label of a programming retry-loop event with value semantics.
 * Equality and hashing combine a runtime-type marker, Reason and Label. ToString, Clone and
 * Deconstruct expose the same two values, and ToString takes its field text from AppendFields.
 */
using System.Runtime.CompilerServices;
using System.Text;
using JaldaTra.Application.Programming;

public class ProgrammingRetryLoopEventArgs : IEquatable<ProgrammingRetryLoopEventArgs>
{
	/// <summary>
	/// Equals compares this marker, so an instance of a subclass that overrides it never equals a
	/// plain instance, even with the same Reason and Label.
	/// </summary>
	protected virtual Type EventType => typeof(ProgrammingRetryLoopEventArgs);

	public ProgrammingRetryReason Reason { get; set; }

	public string? Label { get; set; }

	public ProgrammingRetryLoopEventArgs(ProgrammingRetryReason reason, string? label = null)
	{
		Reason = reason;
		Label = label;
	}

	public override string ToString()
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append("ProgrammingRetryLoopEventArgs");
		stringBuilder.Append(" { ");
		if (AppendFields(stringBuilder))
		{
			stringBuilder.Append(' ');
		}
		stringBuilder.Append('}');
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Returning true makes ToString add a space before '}'. A null Label appends nothing, e.g.
	/// "ProgrammingRetryLoopEventArgs { Reason = X, Label =  }".
	/// </summary>
	protected virtual bool AppendFields(StringBuilder builder)
	{
		RuntimeHelpers.EnsureSufficientExecutionStack();
		builder.Append("Reason = ");
		builder.Append(Reason.ToString());
		builder.Append(", Label = ");
		builder.Append((object?)Label);
		return true;
	}

	public static bool operator !=(ProgrammingRetryLoopEventArgs? left, ProgrammingRetryLoopEventArgs? right)
	{
		return !(left == right);
	}

	/// <summary>
	/// The same reference, including both null, is equal; a null left with a non-null right is
	/// unequal; otherwise the virtual Equals decides.
	/// </summary>
	public static bool operator ==(ProgrammingRetryLoopEventArgs? left, ProgrammingRetryLoopEventArgs? right)
	{
		if ((object?)left != right)
		{
			if ((object?)left != null)
			{
				return left.Equals(right);
			}
			return false;
		}
		return true;
	}

	public override int GetHashCode()
	{
		// A null Label hashes to 0 through the default comparer, consistent with Equals treating
		// two null Labels as equal.
		return (EqualityComparer<Type>.Default.GetHashCode(EventType) * -1521134295 + EqualityComparer<ProgrammingRetryReason>.Default.GetHashCode(Reason)) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Label!);
	}

	public override bool Equals(object? obj)
	{
		return Equals(obj as ProgrammingRetryLoopEventArgs);
	}

	public virtual bool Equals(ProgrammingRetryLoopEventArgs? other)
	{
		if ((object)this == other)
		{
			return true;
		}
		if ((object?)other != null && EventType == other.EventType && EqualityComparer<ProgrammingRetryReason>.Default.Equals(Reason, other.Reason))
		{
			return EqualityComparer<string>.Default.Equals(Label, other.Label);
		}
		return false;
	}

	/// <summary>
	/// The protected copy constructor copies Reason and Label, so the clone equals this instance.
	/// </summary>
	public virtual ProgrammingRetryLoopEventArgs Clone()
	{
		return new ProgrammingRetryLoopEventArgs(this);
	}

	protected ProgrammingRetryLoopEventArgs(ProgrammingRetryLoopEventArgs original)
	{
		Reason = original.Reason;
		Label = original.Label;
	}

	public void Deconstruct(out ProgrammingRetryReason Reason, out string? Label)
	{
		Reason = this.Reason;
		Label = this.Label;
	}
}
