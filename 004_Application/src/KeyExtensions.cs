/*
 * Builds an application Key from a key DTO, taking the roles and hidden role count from a separate
 * roles-for-key response.
 */
using JaldaTra.Application.Keys;
using JaldaTra.Domain.Keys.Get;

public static class KeyExtensions
{
    /// <summary>
    /// Arguments are positional, so this order must match the Key constructor's parameter order.
    /// </summary>
    public static Key ToApplicationKey(this RolesForKeyResponseDto rolesForKey, KeyDto keyDto)
    {
        return new Key(keyDto.KeyId,
            keyDto.KeyType, rolesForKey.Roles, rolesForKey.HiddenRoleCount, keyDto.SerialNumber, keyDto.Label, keyDto.ProgrammingState,
            keyDto.UserId, keyDto.BlocklistId, keyDto.IsActive, keyDto.BlockingState,
            keyDto.DeviceType, keyDto.ActivationCode, keyDto.LockCustomerId, keyDto.LocationId, keyDto.CanBeCleared);
    }
}
