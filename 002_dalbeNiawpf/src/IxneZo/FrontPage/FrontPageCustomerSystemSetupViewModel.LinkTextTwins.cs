/*
 * Holds display strings for the customer system setup page (last-saved texts and link or button
 * captions for admin roles, blocklist groups and premises), plus one current premises button
 * object. CommunityToolkit's generator turns each [ObservableProperty] field into a public
 * property raising change notifications for bindings.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.Common;

namespace dalbeNia.wpf.IxneZo.FrontPage;

public partial class FrontPageCustomerSystemSetupViewModel : LocalizableObservableValidator
{
    [ObservableProperty]
    private string _lastSavedCustomerSystemText;

    [ObservableProperty]
    private string _manageAdminRolesLastSavedText;

    [ObservableProperty]
    private string _manageAdminRolesLinkText;

    [ObservableProperty]
    private string _manageBlocklistGroupsLastSavedText;

    [ObservableProperty]
    private string _manageBlocklistGroupsLinkText;

    [ObservableProperty]
    private string _managePremisesButtonText;

    /// <summary>
    /// Typed as object, so the generated CurrentPremisesButton property accepts any value.
    /// </summary>
    [ObservableProperty]
    private object _currentPremisesButton;

    [ObservableProperty]
    private string _managePremisesPropertiesLastSavedText;

    [ObservableProperty]
    private string _managePremisesPropertiesLinkText;

    [ObservableProperty]
    private string _managePrivatePremisesLastSavedText;

    [ObservableProperty]
    private string _managePrivatePremisesLinkText;
}
