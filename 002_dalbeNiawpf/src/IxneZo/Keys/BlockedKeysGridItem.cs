/*
 * Holds one read-only row for the blocked keys grid. The constructor sets every value once. The
 * four string properties carry Display attributes, whose column names are looked up in the shared
 * or keys resource strings.
 */
using System.ComponentModel.DataAnnotations;
using JaldaTra.Shared;
using JaldaTra.Shared.Keys;

namespace dalbeNia.wpf.IxneZo.Keys;

public sealed class BlockedKeysGridItem
{
    public BlockedKeysGridItem(Guid id, string user, string blockDate, string keyId, KeyType keyType)
    {
        Id = id;
        User = user;
        BlockDate = blockDate;
        KeyId = keyId;
        KeyType = keyType;
        // The display text is worked out once here from the enum, and the raw value stays
        // available in KeyType.
        KeyTypeString = EnumToStringConverter.Convert(keyType);
    }

    public Guid Id { get; }
    public KeyType KeyType { get; }

    [Display(Order = 0, Name = nameof(SharedStrings.Type), ResourceType = typeof(SharedStrings))]
    public string KeyTypeString { get; }

    [Display(Order = 0, Name = nameof(KeysStrings.KeyId), ResourceType = typeof(KeysStrings))]
    public string KeyId { get; }

    [Display(Order = 0, Name = nameof(SharedStrings.User), ResourceType = typeof(SharedStrings))]
    public string User { get; }

    [Display(Order = 0, Name = nameof(KeysStrings.BlockDate), ResourceType = typeof(KeysStrings))]
    public string BlockDate { get; }
}
