/*
 * Carries a time-of-day window and one flag per weekday. Because every member is required, object
 * initializers must set all nine values.
 */
namespace JaldaTra.Domain.Roles.Get;
public class AccessTimeDto
{
    public required TimeOnly StartTime { get; set; }
    public required TimeOnly EndTime { get; set; }
    public required bool Mon { get; set; }
    public required bool Tue { get; set; }
    public required bool Wed { get; set; }
    public required bool Thu { get; set; }
    public required bool Fri { get; set; }
    public required bool Sat { get; set; }
    public required bool Sun { get; set; }
}
