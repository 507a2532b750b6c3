namespace JaldaTra.Domain.CustomerSystem;

/// <summary>
/// System info of a customer system.
/// </summary>
public class CustomerSystemInfo(Guid customerSystemId)
{
    /// <summary>
    /// The customer system id.
    /// </summary>
    public Guid CustomerSystemId { get; } = customerSystemId;
}
