/*
 * Describes one period: ValidFrom is always set, while ValidTo may be null.
 */
namespace JaldaTra.Domain.Users.Get
{
    public class UserRoleValidityPeriodDto
    {
        public Guid Id { get; set; }
        public DateTime ValidFrom { get; set; }
        public DateTime? ValidTo { get; set; }
        public string TimeZoneId { get; set; }
    }
}
