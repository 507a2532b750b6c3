using JaldaTra.Shared.Locks;

namespace JaldaTra.Domain.Locks;

public static class ProgrammingValidations
{
    public static bool IsReadyForProgramming(DeviceStatus status)
    {
        var result = false;
        // Only Closed, Locked and Open give true. Broken and any other value give false.
        switch (status)
        {
            case DeviceStatus.Closed:
            case DeviceStatus.Locked:
            case DeviceStatus.Open:
            {
                result = true;
                break;
            }
            case DeviceStatus.Broken:
                break;
        }

        return result;
    }
}
