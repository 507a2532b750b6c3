using System;
using JaldaTra.Shared.Roles;
using dalbeNia.wpf.IxneZo.Users;

namespace dalbeNia.wpf.IxneZo.Common.Mappers;

internal static class KeySourceItemTypeToRoleTypeMapper
{
    /// <summary>
    /// Convert a KeySourceItemType value to a RoleType value.
    /// Key Source in an enum that can be: UserRole, SharedRole or PrivatePremise.
    /// </summary>
    /// <param name="keySourceItemType">The KeySource value to convert.</param>
    /// <returns>A RoleType value.</returns>
    /// <exception cref="ArgumentOutOfRangeException">
    /// Thrown if the provided KeySourceItemType is not a valid value.
    /// </exception>
    public static RoleType ToRoleType(this KeySourceItemType keySourceItemType)
    {
        // PrivatePremise has no matching role and yields Unknown. Any value outside the three
        // members throws ArgumentOutOfRangeException, for example an integer cast to the enum. A
        // new member needs a case here.
        return keySourceItemType switch
        {
            KeySourceItemType.SharedRole => RoleType.SharedAccess,
            KeySourceItemType.UserRole => RoleType.Basic,
            KeySourceItemType.PrivatePremise => RoleType.Unknown,

            _ => throw new ArgumentOutOfRangeException(nameof(keySourceItemType), keySourceItemType, null)
        };
    }
}
