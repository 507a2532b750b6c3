/*
 * Holds one permission entry (a PermissionType paired with a PermissionValue and an optional
 * description) with value semantics. Equality and hashing use only the type and value, while
 * ToString, Clone and Deconstruct expose or copy the description too; subclasses extend through
 * AppendFields and the protected copy constructor.
 */
using JaldaTra.Shared.Users;
using System;
using System.Runtime.CompilerServices;
using System.Text;

public class RolePermission : IEquatable<RolePermission>
{
    private PermissionType name;

    private PermissionValue value;

    private string description;

    /// <summary>
    /// Excluded from equality, hashing, ToString and the copy constructor.
    /// </summary>
    [NonSerialized]
    internal string transientNote;

    public RolePermission(PermissionType name, PermissionValue value, string description = null)
    {
		this.name = name;
		this.value = value;
		this.description = description;
	}

    protected virtual Type GetRuntimeType()
    {
		return typeof(RolePermission);
	}

    public PermissionType GetPermission()
    {
		return name;
	}

    public void SetPermission(PermissionType name)
    {
		this.name = name;
	}

	public PermissionValue GetValue()
	{
		return value;
	}

    public void SetValue(PermissionValue value)
    {
		this.value = value;
	}

	public string GetDescription()
	{
		return description;
	}

    public void SetDescription(string description)
    {
		this.description = description;
	}

    /// <summary>
    /// Adds the two enums' integer values, e.g. 2 and 3 give 5, as do 3 and 2; this stays
    /// consistent with Equals since both use the same two fields.
    /// </summary>
    public override int GetHashCode()
    {
		return (int)GetPermission() + (int)GetValue();
	}

    /// <summary>
    /// Description is ignored, so entries differing only in description compare equal.
    /// </summary>
    public virtual bool Equals(RolePermission other)
    {
        if ((object)other == null)
        {
            return false;
        }
        if (GetPermission() != other.GetPermission())
        {
            return false;
        }
        return GetValue() == other.GetValue();
    }

    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("RolePermission");
        sb.Append(" { ");
        // AppendFields returns true after writing, giving "RolePermission { Name = X, Value = Y,
        // Description = d }".
        if (AppendFields(sb))
        {
            sb.Append(' ');
        }
        sb.Append('}');
		return sb.ToString();
    }

    protected virtual bool AppendFields(StringBuilder builder)
    {
        // Throws if the stack is nearly exhausted, guarding overrides that recurse.
        RuntimeHelpers.EnsureSufficientExecutionStack();
        builder.Append("Name = ");
        builder.Append(GetPermission().ToString());
        builder.Append(", Value = ");
        builder.Append(GetValue().ToString());
        builder.Append(", Description = ");
        builder.Append((object)GetDescription());
        return true;
    }

    public static bool NotEquals(RolePermission left, RolePermission right)
    {
        return !ValueEquals(left, right);
    }

    /// <summary>
    /// Both null yields true; only left null yields false; otherwise virtual Equals decides.
    /// </summary>
    public static bool ValueEquals(RolePermission left, RolePermission right)
    {
        if ((object)left == (object)right)
        {
            return true;
        }
        if ((object)left == null)
        {
            return false;
        }
        return left.Equals(right);
    }

    public override bool Equals(object obj)
    {
		// A non-RolePermission becomes null through the cast and compares false.
		return this.Equals(obj as RolePermission);
	}

    public virtual RolePermission Clone()
    {
		return new RolePermission(this);
	}

    /// <summary>
    /// A clone gets a null transientNote because that field is not copied.
    /// </summary>
    protected RolePermission(RolePermission original)
    {
        this.name = original.name;
        this.value = original.value;
        this.description = original.description;
    }

    public void Deconstruct(out PermissionType name, out PermissionValue value, out string description)
    {
		name = GetPermission();
		value = GetValue();
		description = GetDescription();
	}
}
