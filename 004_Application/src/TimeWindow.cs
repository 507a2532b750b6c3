/// <summary>
/// Immutable pair of start and end UserRoleParameters, set once through the constructor and exposed
/// only as read-only properties.
/// </summary>
public class TimeWindow
{
    private readonly UserRoleParameters start;
    private readonly UserRoleParameters end;

    public TimeWindow(UserRoleParameters start, UserRoleParameters end)
    {
        this.start = start;
        this.end = end;
    }

    public UserRoleParameters Start => start;

    public UserRoleParameters End => end;
}
