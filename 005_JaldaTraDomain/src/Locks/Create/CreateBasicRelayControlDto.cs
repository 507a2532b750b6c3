/*
 * Carries settings for creating basic relay control: a control mode, an external relay connection
 * mode and three durations in seconds, for the external relay, K1 and K2.
 */
using JaldaTra.Shared.Locks;

namespace JaldaTra.Domain.Locks.Create;

public class CreateBasicRelayControlDto
{
    /// <summary>
    /// Copies each argument into its property without checks, so zero or negative durations pass
    /// through unchanged, and every property stays settable afterwards.
    /// </summary>
    public CreateBasicRelayControlDto(
        RelayControlMode controlMode,
        ExternalRelayConnectionMode externalRelayConnectionMode,
        int externalRelayControlDurationSeconds,
        int k1RelayControlDurationSeconds,
        int k2RelayControlDurationSeconds)
    {
        ControlMode = controlMode;
        ExternalRelayConnectionMode = externalRelayConnectionMode;
        ExternalRelayControlDurationSeconds = externalRelayControlDurationSeconds;
        K1RelayControlDurationSeconds = k1RelayControlDurationSeconds;
        K2RelayControlDurationSeconds = k2RelayControlDurationSeconds;
    }

    public RelayControlMode ControlMode { get; set; }
    public ExternalRelayConnectionMode ExternalRelayConnectionMode { get; set; }
    public int ExternalRelayControlDurationSeconds { get; set; }
    public int K1RelayControlDurationSeconds { get; set; }
    public int K2RelayControlDurationSeconds { get; set; }
}
