/*
 * Carries one blocklist identifier, which is fixed at construction because the property has no
 * setter.
 */
namespace JaldaTra.Domain.Keys.Update;

public class UpdateKeyFobBlocklistDto
{
    public UpdateKeyFobBlocklistDto(Guid blocklistId)
    {
        BlocklistId = blocklistId;
    }

    public Guid BlocklistId { get; }
}
