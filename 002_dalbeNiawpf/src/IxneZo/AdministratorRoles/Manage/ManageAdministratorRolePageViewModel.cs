/*
 * View model for a page that manages one administrator role, with two tabs: basic information at
 * index 0 and user rights at index 1. Name changes raised by the basic-information tab become
 * PageTitle, and IsCurrentUserRole is pushed down into both tabs. Dispose detaches that name
 * handler and disposes the basic-information tab.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.Controls.Wizard.ListControl;
using dalbeNia.wpf.IxneZo.AdministratorRoles.Manage.ManageAdministratorRolesTabPages;
using JaldaTra.Shared;
using System.Collections.ObjectModel;

namespace dalbeNia.wpf.IxneZo.AdministratorRoles.Manage;

public partial class ManageAdministratorRolePageViewModel : ListControlPageViewModelWithTabsBase, IDisposable
{
    [ObservableProperty]
    private bool _isCurrentUserRole;

    [ObservableProperty]
    private int _userCount;

    private string pageTitle = $@"'{SharedStrings.Name} *'";
    public string NameTitle
    {
        get => pageTitle;
        set => pageTitle = value;
    }

    public BasicInformationViewModel BasicInformationViewModel
    {
        // Relies on the constructor's tab order; a different type at index 0 throws instead of
        // returning null.
        get => TabPages[0] as BasicInformationViewModel ?? throw new InvalidOperationException("Basic information tab cannot be null");
    }

    public UserRightsTabViewModel UserRightsViewModel
    {
        get => TabPages[1] as UserRightsTabViewModel ?? throw new InvalidOperationException("User rights tab cannot be null");
    }

    public ManageAdministratorRolePageViewModel(
        IPermissionChecker authorizationProvider,
        IDebouncerFactory debouncerFactory,
        IUserRightStringsHelper userRightStringsHelper)
    {
        // The typed accessors read tabs by position, so this order must stay as it is.
        TabPages = new ObservableCollection<ListControlPageTabPageViewModelBase>
        {
            new BasicInformationViewModel(debouncerFactory),
            new UserRightsTabViewModel(authorizationProvider, userRightStringsHelper),
        };

        BasicInformationViewModel.NameChanged += OnAdministratorNameChanged;
    }

    public override void UpdatePrimaryLabel(string label)
    {
        BasicInformationViewModel.AdministratorName = label;
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (!disposing)
        {
            return;
        }

        // Unsubscribe before disposing the tab so later name changes no longer update this page.
        BasicInformationViewModel.NameChanged -= OnAdministratorNameChanged;
        BasicInformationViewModel.Dispose();
    }

    private void OnAdministratorNameChanged(object? sender, string? name)
    {
        // A null name clears the title instead of keeping the previous one.
        PageTitle = name ?? string.Empty;
    }

    partial void OnIsCurrentUserRoleChanged(bool value)
    {
        // True locks basic-information editing and flags the rights tab; false unlocks both.
        BasicInformationViewModel.AllowEditing = !value;
        UserRightsViewModel.IsCurrentUserRole = value;
    }
}
