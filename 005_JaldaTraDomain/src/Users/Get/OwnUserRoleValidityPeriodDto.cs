/*
 * Holds a nullable From and To date pair together with a validity state.
 */
namespace JaldaTra.Domain.Users.Get;

public class OwnUserRoleValidityPeriodDto
{
    public DateTime? From { get; set; }

    public DateTime? To { get; set; }

    public UserRoleValidityPeriodState State { get; set; }
}
