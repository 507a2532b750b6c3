/*
 * Reports, for one SKU, how many licenses are utilized out of the total.
 */
namespace JaldaTra.Domain.Licenses.Get;

public class LicenseDto
{
    public string Sku { get; set; } = null!;
    public int UtilizedCount { get; set; }
    public int TotalCount { get; set; }
}
