/*
 * Three states of a user role's validity period: not started, active or ended.
 */
namespace JaldaTra.Domain.Users.Get;

public enum UserRoleValidityPeriodState
{
    NotStarted,
    Active,
    Ended
}
