using System;

namespace JaldaTra.Application;

/// <summary>Identifies a resource by its id, with a name and an active flag.</summary>
public class ResourceKey : IEquatable<ResourceKey>
{
    private readonly string name;
    private readonly Guid id;
    private bool isActive;
    [NonSerialized]
    internal string displayName;

	/// <summary>Initializes a new instance of the <see cref="ResourceKey"/> class.</summary>
	public ResourceKey(string name, Guid id, bool isActive)
	{
		this.name = name;
		this.id = id;
		IsActive(isActive);
	}

	/// <summary>Gets the name.</summary>
	public string Name() => name;

	/// <summary>Gets the id.</summary>
	public Guid Id() => id;

	/// <summary>Gets whether the resource is active.</summary>
	public bool IsActive() => isActive;

	/// <summary>Sets whether the resource is active.</summary>
	public void IsActive(bool value)
	{
		isActive = value;
	}

	/// <summary>Determines whether the given object is a key with the same id.</summary>
	public override bool Equals(object? obj)
	{
		if (this == obj)
			return true;

		// Requires the exact runtime type, so a derived instance never equals a base one here.
		if (obj is null || obj.GetType() != GetType())
			return false;

		return Equals((ResourceKey)obj);
	}

	/// <summary>Returns a hash code based on the id.</summary>
	public override int GetHashCode()
	{
		// Hashes only the id, matching Equals, so toggling the active flag never moves a key
		// within a dictionary or set.
		return Id().GetHashCode();
	}

	/// <summary>Determines whether the given key has the same id.</summary>
	public bool Equals(ResourceKey? other)
	{
		// Name and active flag are ignored.
		return other is not null
			&& Id() == other.Id();
	}
}
