namespace JaldaTra.Application.Licenses;

/// <summary>
/// Context of a license
/// </summary>
public class LicenseContext(CustomerSystem customerSystem)
{
    /// <summary>
    /// Gets the customer system of the license.
    /// </summary>
    public CustomerSystem CustomerSystem { get; } = customerSystem;
}
