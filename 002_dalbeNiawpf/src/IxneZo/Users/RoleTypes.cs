using JaldaTra.Shared.Roles;

namespace dalbeNia.wpf.IxneZo.Users;

/// <summary>
/// The role kinds that the keys page puts on one kind of key only (AddFobKeyRoles: a key fob role
/// onto a fob, two a fob; a K5 key role onto a K5 key, one a key). The roles the server sends
/// (RoleType) have no such kind, so these two stand after its members and no role carries them
/// yet: a role of any other kind only ticks the fob choice.
/// </summary>
internal static class RoleTypes
{
    public const RoleType KeyFobRole = (RoleType)6;
    public const RoleType K5KeyRole = (RoleType)7;
}
