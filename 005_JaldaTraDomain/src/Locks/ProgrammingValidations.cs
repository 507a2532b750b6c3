using JaldaTra.Shared.Locks;

namespace JaldaTra.Domain.Locks;

public static class ProgrammingValidations
{
    public static bool IsReadyForProgramming(DeviceStatus status)
    {
        var result = false;
        // Only PacketCreated, PacketRetrieved and ProgrammingStarted give true. Programmed and any other value give false.
        switch (status)
        {
            case DeviceStatus.PacketCreated:
            case DeviceStatus.PacketRetrieved:
            case DeviceStatus.ProgrammingStarted:
            {
                result = true;
                break;
            }
            case DeviceStatus.Programmed:
                break;
        }

        return result;
    }
}
