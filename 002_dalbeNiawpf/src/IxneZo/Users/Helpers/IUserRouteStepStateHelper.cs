using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Users.Private;

namespace dalbeNia.wpf.IxneZo.Users.Helpers;

/// <summary>
/// Helper for managing route step states
/// </summary>
public interface IUserRouteStepStateHelper
{
    /// <summary>
    /// Gets basic information subtitle for the route
    /// </summary>
    string GetBasicInformationSubtitle(EditUserBasicInformationViewModel page);

    /// <summary>
    /// Gets roles subtitle for the route
    /// </summary>
    string GetRolesSubtitle(EditUserRolesViewModel page);

    /// <summary>
    /// Gets private premises subtitle for the route
    /// </summary>
    string GetPrivatePremisesSubtitle(EditUserPrivatePremisesViewModel page);

    /// <summary>
    /// Gets keys subtitle for the route
    /// </summary>
    string GetKeysSubtitle(EditUserKeysViewModel page);

    /// <summary>
    /// The page is given as a Type, not an instance, so callers pass typeof of the page class. The
    /// result is a yes/no answer for that route.
    /// </summary>
    bool IsStepReached(IxneZoRouteViewModelBase route, Type pageType);
}
