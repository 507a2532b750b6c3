namespace JaldaTra.Domain.Associations.Get;

/// <summary>
///     Association dto.
/// </summary>
public class AssociationDto
{
    /// <summary>
    ///     The Region in which this Association is defined (e.g. "us", "eu")
    /// </summary>
    public string Region { get; set; }

    /// <summary>
    ///     Id of the user to whom this Association applies
    /// </summary>
    public string UserId { get; set; }

    /// <summary>
    ///     Id of the customer system to which this Association applies, or null.
    /// </summary>
    public Guid? CustomerSystemId { get; set; }

    /// <summary>
    ///     Name of Customer System to which this Association applies.
    /// </summary>
    public string CustomerSystemName { get; set; }
}
