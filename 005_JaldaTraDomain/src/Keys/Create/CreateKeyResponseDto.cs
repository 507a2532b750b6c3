/*
 * Holds the two identifiers returned for a created key; both stay Guid.Empty until set.
 */
namespace JaldaTra.Domain.Keys.Create;

public class CreateKeyResponseDto
{
    private Guid _keyId;
    private Guid _logicalKeyId;

    public Guid KeyId
    {
        get { return _keyId; }
        set { _keyId = value; }
    }

    public Guid LogicalKeyId
    {
        get { return _logicalKeyId; }
        set { _logicalKeyId = value; }
    }
}
