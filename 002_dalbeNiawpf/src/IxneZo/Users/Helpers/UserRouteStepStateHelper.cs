/*
 * Builds the short subtitle each user-editing wizard step shows, reading the current selections
 * from that step's page view model. It also decides whether a step counts as reached by comparing
 * page positions in the route's page list. Each subtitle method reads its page directly and keeps
 * no state between calls.
 */
using System;
using System.Linq;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Users.Private;
using JaldaTra.Shared;

namespace dalbeNia.wpf.IxneZo.Users.Helpers;

public class UserRouteStepStateHelper : IUserRouteStepStateHelper
{
    public string GetBasicInformationSubtitle(EditUserBasicInformationViewModel page)
    {
        // Null or empty name parts are dropped, so a lone last name shows without a trailing
        // comma.
        var subtitle = new[]
        {
            page.LastName,
            page.FirstName
        }.Where(s => !string.IsNullOrEmpty(s));

        // The email is the fallback only for users with shared roles; without names and without
        // shared roles the subtitle is an empty string.
        if (!page.HasSharedRoles || subtitle.Any())
            return string.Join(", ", subtitle);
        return page.Email;
    }

    public string GetRolesSubtitle(EditUserRolesViewModel page)
    {
        var selectedRoles = page.AllRoles
            .Where(x => x.IsSelected)
            .ToList();

        var numberOfSelectedRoles = selectedRoles.Count;

        switch (numberOfSelectedRoles)
        {
            case 0:
                return SharedStrings.NoRoles;

            case 1:
                return selectedRoles.First().Name;

            default:
                // For example, three selected roles give "3 " followed by the Roles text in lower
                // case under the current culture.
                return $"{numberOfSelectedRoles} {SharedStrings.Roles.ToLower()}";
        }
    }

    public string GetPrivatePremisesSubtitle(EditUserPrivatePremisesViewModel page)
    {
        var selectedPremisesCount =
            page.PrivatePremises.Count(x => x.IsSelected);

        switch (selectedPremisesCount)
        {
            case 1:
                return page.PrivatePremises.First(x => x.IsSelected).Name;

            case 0:
                return SharedStrings.NoPremises;

            default:
                return string.Format(SharedStrings.PremisesWithCount, selectedPremisesCount);
        }
    }

    public string GetKeysSubtitle(EditUserKeysViewModel page)
    {
        // Phone key counts once, while key fobs and K5 keys count each item not marked deleted.
        // For example, a phone key plus two live fobs gives 3.
        var selectedKeyTypesCount = (page.IsPhoneKeySelected ? 1 : 0) +
                                    (page.IsKeyFobSelected
                                        ? page.KeyFobItemContainerViewModels.Count(x => !x.IsKeyFobDeleted)
                                        : 0) +
                                    (page.IsK5KeySelected
                                        ? page.K5KeyItemContainerViewModels.Count(x => !x.IsKeyFobDeleted)
                                        : 0);

        switch (selectedKeyTypesCount)
        {
            case 1:
                // With a total of 1 the single key is a phone key, otherwise a live fob; if
                // neither applies it must be a K5 key.
                if (page.IsPhoneKeySelected)
                    return SharedStrings.PhoneKey;
                if (page.IsKeyFobSelected && page.KeyFobItemContainerViewModels.Any(x => !x.IsKeyFobDeleted))
                    return SharedStrings.KeyFob;
                return SharedStrings.K5Key;

            case 0:
                return SharedStrings.NoKeys;

            default:
                return $"{selectedKeyTypesCount} {SharedStrings.Keys.ToLower()}";
        }
    }

    public bool IsStepReached(IxneZoRouteViewModelBase route, Type pageType)
    {
        // IsInstanceOfType also matches subclasses of pageType, and only the first matching page
        // is used.
        var pageToCheck = route.Pages.FirstOrDefault(p => pageType.IsInstanceOfType(p));

        if (route.CurrentPage == null) return false;

        if (pageToCheck == null)
            return false;

        var currentPageIndex = route.Pages.IndexOf(route.CurrentPage);
        var pageToCheckIndex = route.Pages.IndexOf(pageToCheck);

        if (currentPageIndex < 0)
            return false;

        // The current step counts as reached. For example, with pages A, B, C and B current, A and
        // B return true and C returns false.
        return pageToCheckIndex <= currentPageIndex;
    }
}
