/*
 * Models a programming key whose fields are all supplied to the constructor; afterwards only
 * SerialNumber and Label can be reassigned, and Name simply returns Label. Two comparisons look at
 * the same subset of fields: user ids, name and serial number. Equals also demands the same Id,
 * while DiffersFrom reports a change only between two objects sharing one Id. State, versions,
 * IsActive and HasRestrictedUsers play no part in either.
 */
using JaldaTra.Application.Common;
using JaldaTra.Shared.ProgrammingKeys;

namespace JaldaTra.Application.Programming;

public sealed class ProgrammingKey : IDataEntity, IEquatable<ProgrammingKey>
{
    private readonly ProgrammingKeyState state;
    private int serialNumber;
    private readonly string hardwareVersion;
    private readonly string softwareVersion;
    private string label;
    private readonly bool isActive;
    private readonly List<Guid> userIds;
    private readonly bool hasRestrictedUsers;
    private readonly Guid id;

    public ProgrammingKey(
        Guid id,
        ProgrammingKeyState state,
        int serialNumber,
        string hardwareVersion,
        string softwareVersion,
        string label,
        bool isActive,
        List<Guid> userIds,
        bool hasRestrictedUsers)
    {
        this.state = state;
        this.serialNumber = serialNumber;
        this.hardwareVersion = hardwareVersion;
        this.softwareVersion = softwareVersion;
        this.label = label;
        this.isActive = isActive;
        // The caller's list is stored as given, so later changes to that list show up in UserIds
        // and in both comparisons.
        this.userIds = userIds;
        this.hasRestrictedUsers = hasRestrictedUsers;
        this.id = id;
    }

    public ProgrammingKeyState State
    {
        get
        {
            return this.state;
        }
    }

    public int SerialNumber
    {
        get
        {
            return this.serialNumber;
        }
        set
        {
            this.serialNumber = value;
        }
    }

    public string HardwareVersion
    {
        get
        {
            return this.hardwareVersion;
        }
    }

    public string SoftwareVersion
    {
        get
        {
            return this.softwareVersion;
        }
    }

    public string Label
    {
        get
        {
            return this.label;
        }
        set
        {
            this.label = value;
        }
    }

    public bool IsActive
    {
        get
        {
            return this.isActive;
        }
    }

    public List<Guid> UserIds
    {
        get
        {
            return this.userIds;
        }
    }

    public bool HasRestrictedUsers
    {
        get
        {
            return this.hasRestrictedUsers;
        }
    }

    public Guid Id
    {
        get
        {
            return this.id;
        }
    }

    public string Name
    {
        get
        {
            return this.Label;
        }
    }

    /// <summary>
    /// Keys with different Ids never count as differing here; only a changed user list, name or
    /// serial number on the same Id returns true. Other must not be null, as its Id is read first.
    /// </summary>
    public bool DiffersFrom(ProgrammingKey other)
    {
        bool result;
        if (this.Id != other.Id)
        {
            result = false;
        }
        else if (this.UserIds.Count != other.UserIds.Count)
        {
            result = true;
        }
        else if (this.UserIds.Any((Guid x) => !other.UserIds.Contains(x)))
        {
            // Reached when some id of this list is missing from other; with equal counts only this
            // side is looked up, so [a, a] against [a, b] does not get here.
            result = true;
        }
        else if (this.Name != other.Name)
        {
            result = true;
        }
        else
        {
            result = this.SerialNumber != other.SerialNumber;
        }
        return result;
    }

    public bool Equals(ProgrammingKey? other)
    {
        bool result;
        // A null other gives false here.
        if (other == null || this.UserIds.Count != other.UserIds.Count || this.UserIds.Any((Guid x) => !other.UserIds.Contains(x)))
        {
            result = false;
        }
        else if (!this.Name.Equals(other?.Name))
        {
            result = false;
        }
        else if (!this.SerialNumber.Equals(other?.SerialNumber))
        {
            // Reached when serial numbers differ: other?.SerialNumber is an int? boxed for
            // int.Equals(object), and with a value it boxes as a plain int, so the numbers
            // themselves are compared.
            result = false;
        }
        else
        {
            result = this.Id.Equals(other!.Id);
        }
        return result;
    }
}
