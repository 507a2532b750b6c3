/*
 * Holds a network module task's type with its reboot and update details, all fixed at
 * construction. Neither details object is checked against Type.
 */
using JaldaTra.Domain.NetworkModules.Get;
using JaldaTra.Shared.NetworkModules;

namespace JaldaTra.Domain.NetworkModules.Create;

public class CreateNetworkModuleTaskDto(
    RebootDetailsDto rebootDetails,
    UpdateDetailsDto updateDetails,
    NetworkModuleTaskType type
)
{
    public RebootDetailsDto RebootDetails { get; } = rebootDetails;
    public UpdateDetailsDto UpdateDetails { get; } = updateDetails;
    public NetworkModuleTaskType Type { get; } = type;
}
