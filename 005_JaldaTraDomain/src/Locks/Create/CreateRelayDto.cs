/*
 * Holds immutable input for creating a relay: its desired mode, a name and a relay number.
 */
using JaldaTra.Shared.Locks;

namespace JaldaTra.Domain.Locks.Create;

public sealed class CreateRelayDto
{
    public CreateRelayDto(DesiredRelayMode desiredState, string name, int relayNumber)
    {
        DesiredState = desiredState;
        Name = name;
        // The number is stored unchecked.
        RelayNumber = relayNumber;
    }

    public DesiredRelayMode DesiredState { get; }
    public string Name { get; }
    public int RelayNumber { get; }
}
