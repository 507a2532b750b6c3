/*
 * Wraps the single key identifier returned for a serial-number lookup.
 */
namespace JaldaTra.Domain.Keys.Get;

public class GetKeyIdBySerialNumberQueryResponse
{
    public Guid KeyId { get; set; }
}
