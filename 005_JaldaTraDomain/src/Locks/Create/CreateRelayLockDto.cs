/*
 * Carries input for creating a relay lock: access types, a control mode and duration, a name, a
 * placement code, and premise and relay ids.
 */
using JaldaTra.Shared.Locks;

namespace JaldaTra.Domain.Locks.Create;

public class CreateRelayLockDto
{
    public CreateRelayLockDto(
        List<AccessType> accessTypes, 
        int controlDuration,
        RelayMode controlMode,
        string name,
        string placementCode,
        Guid premiseId, 
        Guid relayId)
    {
        // Stores the caller's list itself rather than a copy, so later changes to that list show
        // through AccessTypes.
        AccessTypes = accessTypes;
        ControlDuration = controlDuration;
        ControlMode = controlMode;
        Name = name;
        PlacementCode = placementCode;
        PremiseId = premiseId;
        RelayId = relayId;
    }

    public List<AccessType> AccessTypes { get; set; }
    public int ControlDuration { get; set; }
    public RelayMode ControlMode { get; set; }
    public string Name { get; set; }
    public string PlacementCode { get; set; }
    public Guid PremiseId { get; set; }
    public Guid RelayId { get; set; }
}
