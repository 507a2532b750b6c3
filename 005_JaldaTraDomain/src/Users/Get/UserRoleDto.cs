/*
 * Carries one user role's data: its identity, name, type, linked role ids, premise details,
 * rights, and loosely typed locks, lock groups, permissions and validity period. The constructor
 * assigns every field from its arguments, so the instance shares the caller's list references.
 * Every property except UserRights can be reassigned later.
 */
namespace JaldaTra.Domain.Users.Get;
using System;
using System.Collections.Generic;
using JaldaTra.Domain.Users.Get;
using JaldaTra.Shared.Roles;

public class UserRoleDto
{
    /// <summary>
    /// The constructor does no null checks, so any argument, including the lists, may be stored as
    /// null.
    /// </summary>
    public UserRoleDto(Guid id, string name, RoleType type, List<object> lockGroups, List<object> locks, List<Guid> linkedRoles, List<object> permissions, PrivatePremiseDto privatePremise, SharedPremiseDto sharedPremise, List<string> userRights, object validityPeriod)
    {
        this._lockGroups = lockGroups;
        this._locks = locks;
        this._id = id;
        this._linkedRoles = linkedRoles;
        this._name = name;
        this._permissions = permissions;
        this._privatePremise = privatePremise;
        this._sharedPremise = sharedPremise;
        this._type = type;
        this._userRights = userRights;
        this._validityPeriod = validityPeriod;
    }
    /// <summary>
    /// Lock groups, locks and permissions are typed object, so readers must inspect or cast each
    /// element.
    /// </summary>
    private List<object> _lockGroups;
    public List<object> LockGroups
    {
        get => this._lockGroups;
        set => this._lockGroups = value;
    }
    private List<object> _locks;
    public List<object> Locks
    {
        get => this._locks;
        set => this._locks = value;
    }
    private Guid _id;
    public Guid Id
    {
        get => this._id;
        set => this._id = value;
    }
    /// <summary>
    /// Holds only the Guid ids of other roles, not the role objects themselves.
    /// </summary>
    private List<Guid> _linkedRoles;
    public List<Guid> LinkedRoles
    {
        get => this._linkedRoles;
        set => this._linkedRoles = value;
    }
    private string _name;
    public string Name
    {
        get => this._name;
        set => this._name = value;
    }
    private List<object> _permissions;
    public List<object> Permissions
    {
        get => this._permissions;
        set => this._permissions = value;
    }
    private PrivatePremiseDto _privatePremise;
    public PrivatePremiseDto PrivatePremise
    {
        get => this._privatePremise;
        set => this._privatePremise = value;
    }
    private SharedPremiseDto _sharedPremise;
    public SharedPremiseDto SharedPremise
    {
        get => this._sharedPremise;
        set => this._sharedPremise = value;
    }
    private RoleType _type;
    public RoleType Type
    {
        get => this._type;
        set => this._type = value;
    }
    /// <summary>
    /// The field is readonly and has no setter, so the constructor fixes which list is used. The
    /// contents of that list can still be changed through the getter.
    /// </summary>
    private readonly List<string> _userRights;
    public List<string> UserRights
    {
        get => this._userRights;
    }
    /// <summary>
    /// Typed object, so the validity period has no fixed shape in this class.
    /// </summary>
    private object _validityPeriod;
    public object ValidityPeriod
    {
        get => this._validityPeriod;
        set => this._validityPeriod = value;
    }
}
