/*
 * Checks a user's key setup before the flow can continue, returning a validity flag and an error
 * message. ValidateUserKeys first checks three pieces: the phone key, the key fob and the K5 key.
 * If any of them is missing, it returns the required-information message. Only when all three pass
 * does it call ValidateK5Keys, which looks up each selected key source's validity periods on the
 * roles page or, failing that, the private premises page. Within each key container, every source
 * must have exactly one period, and all sources must have equal periods. Errors are written onto
 * the container's view model.
 */
using JaldaTra.Domain.Users.Validations;
using dalbeNia.wpf.IxneZo.Users.Private;
using JaldaTra.Domain.Users;
using JaldaTra.Shared;

namespace dalbeNia.wpf.IxneZo.Users;
public class UserRouteValidationHelper : IUserRouteValidationHelper
{
    public (bool isValid, string? errorMessage) ValidateUserKeys(EditUserKeysViewModel keys, bool hadPreviouslyPhoneKey, EditUserRolesViewModel rolesPage, EditUserPrivatePremisesViewModel? privatePremisesPage=null)
    {
        var hasPhoneUpdate = keys.IsPhoneKeyCorrectlyConfigured();

        // Verify that keyfob is correctly configured if existed
        var keyFobCorrectlyConfigured = keys.IsKeyFobCorrectlyConfigured();
        var hasSufficientKeys = keys.IsK5KeyCorrectlyConfigured();

        // Only compared against zero, so the count acts as a flag rather than a number shown to
        // the user.
        var missingCount = 0;

        // A phone key that existed before counts as present even when the current phone setup is
        // invalid.
        if (!hadPreviouslyPhoneKey && !hasPhoneUpdate.isValid)
        {
            missingCount++;
        }

        if (!keyFobCorrectlyConfigured.isValid)
        {
            missingCount++;
        }

        if (!hasSufficientKeys.isValid)
        {
            missingCount++;
        }

        if (missingCount > 0)
        {
            return new (false, UsersStrings.RequiredInformationMissing);
        }

        return ValidateK5Keys(keys, rolesPage, privatePremisesPage);
    }

    private (bool isValid, string? message) ValidateK5Keys(EditUserKeysViewModel keysPage, EditUserRolesViewModel rolesPage, EditUserPrivatePremisesViewModel? privatePremisesPage)
    {
        bool isValid = true;

        if (!keysPage.IsK5KeySelected)
        {
            return new(true, null);
        }

        foreach (var item in keysPage.K5KeyItemContainerViewModels)
        {
            // Each container's error state is reset first so an error from an earlier run does not
            // stay on screen.
            item.KeySourceItemContainerViewModel.IsValid = true;
            item.KeySourceItemContainerViewModel.ValidationErrorMessage = string.Empty;

            if (!item.KeySourceItemContainerViewModel.SelectedKeyItems.Any())
            {
                continue;
            }

            // The first source's periods become the reference that every later source in the same
            // container is compared against.
            List<ValidityPeriodViewModel>? validityPeriods = null;

            foreach (var sourceItem in item.KeySourceItemContainerViewModel.SelectedKeyItems)
            {
                IEnumerable<ValidityPeriodViewModel>? localValidityPeriods = null;

                // A role match takes precedence over a premise match. A premise matches through
                // its private role or any linked role. A source matching neither is skipped.
                var role = rolesPage?.AllRoles.FirstOrDefault(r => r.Id == sourceItem.RoleId);
                if (role != null)
                {
                    localValidityPeriods = role.ValidityPeriods;
                }
                else
                {
                    var premise = privatePremisesPage?.PrivatePremises.FirstOrDefault(p => p.PrivateRole.Id == sourceItem.RoleId || p.SelectedLinkedRoles.Any(lr => lr.Id == sourceItem.RoleId));
                    if (premise != null)
                    {
                        localValidityPeriods = premise.ValidityPeriods;
                    }
                }

                if (localValidityPeriods == null)
                {
                    continue;
                }

                var list = localValidityPeriods.ToList();

                // Both zero periods and two or more periods fail here.
                if (list.Count != 1)
                {
                    isValid = false;
                    item.KeySourceItemContainerViewModel.IsValid = false;
                    item.KeySourceItemContainerViewModel.ValidationErrorMessage = UsersStrings.EachSourceCanOnlyHaveOneValidityPeriod;
                    // Leaves only this container's sources; the outer loop still checks later
                    // containers, so each invalid container gets its own message.
                    break;
                }

                if (validityPeriods == null)
                {
                    validityPeriods = list;
                }
                else if (!ValidityPeriodValidator.AreValidityPeriodsEqual(validityPeriods, list))
                {
                    isValid = false;
                    item.KeySourceItemContainerViewModel.IsValid = false;
                    item.KeySourceItemContainerViewModel.ValidationErrorMessage = UsersStrings.AllSourcesMustHaveTheSameValidityPeriod;
                    break;
                }
            }
        }

        if (isValid)
        {
            return new (true, null);
        }

        return new (false, UsersStrings.CorrectInvalidInformationToProceed);
    }
}
