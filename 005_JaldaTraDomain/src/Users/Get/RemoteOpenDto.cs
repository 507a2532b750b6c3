/*
 * Holds two flags and a list of access times that starts empty rather than null.
 */
namespace JaldaTra.Domain.Users.Get;

public class RemoteOpenDto
{
    public bool IsActiveForLock { get; set; }

    public bool IsEnabled { get; set; }

    public List<AccessTimeValidityDto> AccessTimes { get; set; } = [];
}
