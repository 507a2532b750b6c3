/*
 * Groups a customer system's id and type with its Type1 details and licenses.
 */
namespace JaldaTra.Domain.Licenses.Get;

public class CustomerSystemWithLicensesDto
{
    public Guid CustomerSystemId { get; set; }
    public string Type { get; set; } = null!;
    public Type1DetailsDto Type1Details { get; set; } = null!;
    /// <summary>
    /// Starts as an empty list, so it can be enumerated without a null check.
    /// </summary>
    public List<LicenseDto> Licenses { get; set; } = [];
}
