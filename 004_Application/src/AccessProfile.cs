using JaldaTra.Shared.Users;

/// <summary>
/// Represents an access profile.
/// </summary>
public class AccessProfile : IEquatable<AccessProfile>
{
    private readonly Guid _id;
    private readonly string _name;
    private readonly string _description;
    private IEnumerable<AdminRight> _accessRights;
    private IEnumerable<Guid> _locks;
    private IEnumerable<PremiseSnapshot> _devices;

    /// <summary>
    /// Initializes a new instance of the <see cref="AccessProfile"/> class.
    /// </summary>
    /// <param name="id">The unique identifier of the access profile.</param>
    /// <param name="name">The name of the access profile.</param>
    /// <param name="description">The code of the access profile.</param>
    /// <param name="accessRights">The access rights associated with the access profile.</param>
    /// <param name="locks">The group IDs associated with the access profile.</param>
    /// <param name="devices">The devices associated with the access profile.</param>
    public AccessProfile(
        Guid id,
        string name,
        string description,
        IEnumerable<AdminRight> accessRights,
        IEnumerable<Guid> locks,
        IEnumerable<PremiseSnapshot> devices)
    {
        _id = id;
        _name = name;
        _description = description;
        // The given sequences are kept as they are, not copied. A lazy sequence is enumerated
        // again on every read through the getters.
        _accessRights = accessRights;
        _locks = locks;
        _devices = devices;
    }

    /// <summary>
    /// Gets the unique identifier of the access profile.
    /// </summary>
    public Guid GetId() { return _id; }

    /// <summary>
    /// Gets the name of the access profile.
    /// </summary>
    public string GetName() { return _name; }

    /// <summary>
    /// Gets the code of the access profile.
    /// </summary>
    public string GetCode() { return _description; }

    /// <summary>
    /// Gets the access rights associated with the access profile.
    /// </summary>
    public IEnumerable<AdminRight> GetRights()
    {
        return _accessRights;
    }

    /// <summary>
    /// Sets the access rights associated with the access profile.
    /// </summary>
    /// <param name="accessRights">The access rights to set.</param>
    public void SetDevices(IEnumerable<AdminRight> accessRights)
    {
        // There are three SetDevices overloads, and the compiler picks one by element type. This
        // one replaces the access rights.
        _accessRights = accessRights;
    }

    /// <summary>
    /// Gets the group IDs associated with the access profile.
    /// </summary>
    public IEnumerable<Guid> GetGroupIds()
    {
        return _locks;
    }

    /// <summary>
    /// Sets the group IDs associated with the access profile.
    /// </summary>
    /// <param name="locks">The group IDs to set.</param>
    public void SetDevices(IEnumerable<Guid> locks)
    {
        // This overload is selected for sequences of Guid and replaces what GetGroupIds returns.
        _locks = locks;
    }

    /// <summary>
    /// Gets the devices associated with the access profile.
    /// </summary>
    public IEnumerable<PremiseSnapshot> GetDevices()
    {
        return _devices;
    }

    /// <summary>
    /// Sets the devices associated with the access profile.
    /// </summary>
    /// <param name="devices">The devices to set.</param>
    public void SetDevices(IEnumerable<PremiseSnapshot> devices)
    {
        _devices = devices;
    }

    /// <inheritdoc />
    public override bool Equals(object? obj)
    {
        if (this == obj) return true;
        // The types must match exactly, so a derived profile never equals a base one with the same
        // id.
        if (obj is null || GetType() != obj.GetType()) return false;

        var other = (AccessProfile)obj;
        // Identity is the id alone, and name, code, rights and groups are ignored.
        // AccessProfileComparison.AreEquivalent compares content.
        return GetId().Equals(other.GetId());
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        // Only the id is hashed, so equal profiles share a hash.
        var id = GetId();
        return id.GetHashCode();
    }

    /// <inheritdoc />
    public bool Equals(AccessProfile? other)
    {
        // object.Equals is reference equality here, which catches the same instance.
        if (base.Equals(other))
        {
            return true;
        }

        if (other == null)
        {
            return false;
        }

        return GetId().Equals(other.GetId());
    }
}
