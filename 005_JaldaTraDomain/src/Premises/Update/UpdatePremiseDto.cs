/*
 * Fields for updating a premise. Tags accepts any object, and TimeZoneId may be null.
 */
namespace JaldaTra.Domain.Premises.Update;

public class UpdatePremiseDto
{
    public bool IsPrivate { get; set; }
    public string Name { get; set; }
    public Guid PremiseTypeId { get; set; }
    public object? Tags { get; set; }
    public string? TimeZoneId { get; set; }
}
