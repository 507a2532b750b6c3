/*
 * Describes one customer system by agreement number, name and timezone, with an optional
 * expiration date, status, license type and segment.
 */
using JaldaTra.Shared.Licenses;

namespace JaldaTra.Domain.Licenses.Get;

public class CustomerSystemDto
{
    public string AgreementNumber { get; set; } = null!;
    public string Name { get; set; } = null!;
    public DateTime? ExpirationDate { get; set; }
    public string Timezone { get; set; } = null!;
    /// <summary>
    /// These three types come from JaldaTra.Shared.Licenses and stay null unless assigned.
    /// </summary>
    public Status? Status { get; set; }
    public LicenseType? Type { get; set; }
    public Segment? Segment { get; set; }
}
