/*
 * Holds one role assignment at a premise node, with its id, display name, role details, premise
 * type, node location and description all taken from the primary constructor.
 */
using JaldaTra.Application.Premises;
using JaldaTra.Application.Roles;
using JaldaTra.Domain.Premises.Common;

public class PremiseRoleAssignment(Guid assignmentId, string displayName, RoleWithDetails role,
    PremiseType premiseType, NodeLocation nodeLocation, string description)
{
    public Guid AssignmentId { get; private set; } = assignmentId;
    /// <summary>
    /// Premise type and node location are get-only, so they stay fixed after construction.
    /// </summary>
    public PremiseType PremiseType { get; } = premiseType;
    public NodeLocation NodeLocation { get; } = nodeLocation;
    public string DisplayName { get; private set; } = displayName;
    public RoleWithDetails Role { get; private set; } = role;
    public string Description { get; private set; } = description;
}
