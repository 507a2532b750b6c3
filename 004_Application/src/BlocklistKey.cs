/*
 * Carries one key's blocklist programming request: the key's id and kind, the blocklist group,
 * hardware group data, action, programming state, changed role assignments and roles reported
 * missing by the client. Two instances count as equal exactly when their KeyGuid values match, and
 * hashing follows the same rule, so duplicates collapse by key id in sets and dictionaries.
 */
using JaldaTra.Application.Blocklists;
using JaldaTra.Shared.Keys;

public class BlocklistKey(Guid keyId, BlocklistGroup blocklist, string newHardwareKeyGroupData,
    KeyProgramActionType keyProgramActionType, KeyProgrammingState keyProgrammingState, IList<RoleAssignment> changedRoles, KeyType keyType, IList<IIdentifiedItem>? missingRolesFromClient = null)
    : IEquatable<BlocklistKey>
{
    private Guid _keyId = keyId;
    private KeyType _keyType = keyType;
    private readonly BlocklistGroup _blocklist = blocklist;
    private readonly string _newHardwareKeyGroupData = newHardwareKeyGroupData;
    private readonly KeyProgramActionType _keyProgramActionType = keyProgramActionType;
    private readonly KeyProgrammingState _keyProgrammingState = keyProgrammingState;
    private readonly IList<RoleAssignment> _changedRoles = changedRoles;
    /// <summary>
    /// A null argument becomes an empty list, so PendingRecords is never null.
    /// </summary>
    private readonly IList<IIdentifiedItem> _missingRolesFromClient = missingRolesFromClient ?? [];

    public Guid KeyGuid { get => _keyId; set => _keyId = value; }
    public KeyType KeyKind { get => _keyType; set => _keyType = value; }
    public BlocklistGroup Blocklist => _blocklist;
    /// <summary>
    /// Exposes the hardware key group data string passed to the constructor.
    /// </summary>
    public string Description => _newHardwareKeyGroupData;
    public KeyProgramActionType ProgramAction => _keyProgramActionType;
    public KeyProgrammingState ProgrammingState => _keyProgrammingState;
    public IList<RoleAssignment> LinkedRecords => _changedRoles;
    public IList<IIdentifiedItem> PendingRecords => _missingRolesFromClient;

    public override bool Equals(object obj)
    {
        // An object of a different runtime type, including a subclass, is never equal even with
        // the same KeyGuid.
        return obj switch
        {
            null => false,
            _ when ReferenceEquals(this, obj) => true,
            _ when obj.GetType() != GetType() => false,
            _ => Equals((BlocklistKey)obj)
        };
    }

    /// <summary>
    /// Built only from KeyGuid to match Equals, so two requests for one key with different
    /// blocklists hash and compare alike.
    /// </summary>
    public override int GetHashCode()
        => KeyGuid.GetHashCode();

    public bool Equals(BlocklistKey? other)
    {
        if (other is null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        return KeyGuid.Equals(other.KeyGuid);
    }
}
