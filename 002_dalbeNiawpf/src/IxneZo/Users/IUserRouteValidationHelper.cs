/*
 * Validates user keys, returning a validity flag plus a nullable error message; the private
 * premises page is optional.
 */
using dalbeNia.wpf.IxneZo.Users.Private;

namespace dalbeNia.wpf.IxneZo.Users;

public interface IUserRouteValidationHelper
{
    (bool isValid, string? errorMessage) ValidateUserKeys(EditUserKeysViewModel keys, bool hadPreviouslyPhoneKey, EditUserRolesViewModel rolesPage, EditUserPrivatePremisesViewModel? privatePremisesPage = null);
}
