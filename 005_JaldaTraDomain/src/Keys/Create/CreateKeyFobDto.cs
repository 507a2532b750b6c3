/*
 * Carries the values needed to create a key fob. Each property reads and writes its own backing
 * field with no checks, so callers fill it in any order.
 */
using JaldaTra.Shared.Keys;

namespace JaldaTra.Domain.Keys.Create;

public class CreateKeyFobDto
{
    /// <summary>
    /// Unset Guid fields stay Guid.Empty.
    /// </summary>
    private Guid _userId;
    private KeyType _keyType;
    /// <summary>
    /// Starts as an empty array, so a caller that never sets Roles reads no items rather than null.
    /// </summary>
    private IEnumerable<Guid> _roles = Array.Empty<Guid>();
    private Guid _blocklistId;
    
    /// <summary>
    /// These start as null despite their non-nullable type and stay null until set.
    /// </summary>
    private string _label = null!;
    private string _serialNumber = null!;
    private string _swVersion = null!;
    private string _hwVersion = null!;

    public Guid UserId
    {
        get { return _userId; }
        set { _userId = value; }
    }

    public KeyType KeyType
    {
        get { return _keyType; }
        set { _keyType = value; }
    }

    public IEnumerable<Guid> Roles
    {
        get { return _roles; }
        set { _roles = value; }
    }

    public Guid BlocklistId
    {
        get { return _blocklistId; }
        set { _blocklistId = value; }
    }

    public string Label
    {
        get { return _label; }
        set { _label = value; }
    }

    public string SerialNumber
    {
        get { return _serialNumber; }
        set { _serialNumber = value; }
    }

    public string SwVersion
    {
        get { return _swVersion; }
        set { _swVersion = value; }
    }

    public string HwVersion
    {
        get { return _hwVersion; }
        set { _hwVersion = value; }
    }
}
