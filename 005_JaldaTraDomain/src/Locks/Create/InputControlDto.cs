/*
 * Ties an input to one output relay, given by ID, with a control mode, control type and duration.
 */
using JaldaTra.Shared.Locks;

namespace JaldaTra.Domain.Locks.Create;

public class InputControlDto(
    int controlDurationSeconds,
    RelayInputControlMode controlMode,
    RelayControlType controlType,
    Guid outputRelayId)
{
    /// <summary>
    /// These properties can be changed after construction.
    /// </summary>
    public int ControlDurationSeconds { get; set; } = controlDurationSeconds;
    public RelayInputControlMode ControlMode { get; set; } = controlMode;
    public RelayControlType ControlType { get; set; } = controlType;
    public Guid OutputRelayId { get; set; } = outputRelayId;
}
