/*
 * Carries the settings for creating a premise, including its type, time zone and role ids; it has
 * no behavior of its own.
 */
namespace JaldaTra.Domain.Premises.Create;
public class CreatePremiseDto
{
    public bool IsPrivate { get; set; }
    public string Name { get; set; }
    public Guid PremiseTypeId { get; set; }
    public object Tags { get; set; }
    public string TimeZoneId { get; set; }
    public List<Guid> RoleIds { get; set; }
}
