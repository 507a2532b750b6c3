/*
 * Drives a wizard that edits one user and tracks whether the programming-key driver is installed.
 * The start command resolves a route and gives it the current UserId. It waits for the route to
 * initialize, then caches its data and enables its controls. It numbers the route's pages and
 * selects the first. A messenger subscription made in the constructor clears the missing-driver
 * flag once drivers are detected, and Dispose removes that subscription.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.Common;
using JaldaTra.Presentation;
using JaldaTra.Shared.Messages;

namespace dalbeNia.wpf.IxneZo.Users;

public partial class EditUserWizardViewModel : IxneZoWizardViewModelBase, IDisposable
{
    private readonly IViewModelLocator _viewModelLocator;
    private readonly IMessenger _messenger;
    private readonly IDriverHelper _driverHelper;

    public EditUserWizardViewModel(
        IViewModelLocator viewModelLocator,
        IMessenger messenger,
        IDriverHelper driverHelper)
    {
        _viewModelLocator = viewModelLocator;
        _messenger = messenger;
        _driverHelper = driverHelper;
        // The command calls the async void method without awaiting it, so it returns before the
        // route has finished initializing.
        _cmdDriveStart = new RelayCommand(StartEditUserRoute);

        IsProgrammingKeyDriverMissing = !_driverHelper.IsMiniLinkProgrammingKeyDriverInstalled();
        // The registration lasts until Dispose unregisters it.
        _messenger.Register<ProgrammingKeyDriversDetectedMessage>(this, (_, _) => OnProgrammingKeyDriversDetected());

        UserGuide = UserInterfaceConstants.UserEditWizardUserGuide;
    }

    public ICommand StartEditUserRouteCommand => _cmdDriveStart;

    /// <summary>
    /// Must be set before the start command runs, because the route copies it when the command
    /// starts.
    /// </summary>
    public Guid UserId { get; set; }


    /// <summary>
    /// The toolkit generates the IsProgrammingKeyDriverMissing property from this field, with
    /// change notification.
    /// </summary>
    [ObservableProperty]
    private bool _isProgrammingKeyDriverMissing;

    private readonly ICommand _cmdDriveStart;

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            _messenger.Unregister<ProgrammingKeyDriversDetectedMessage>(this);
        }
    }

    private async void StartEditUserRoute()
    {
        var editUserRoute = _viewModelLocator.Resolve<EditUserRoute>();
        editUserRoute.UserId = UserId;
        SelectedRoute = editUserRoute;

        await SelectedRoute.InitializeRoute();

        // Caching and enabling wait until InitializeRoute has completed.
        editUserRoute.CacheData();
        SelectedRoute.EnableControls();

        // Pages are numbered from one, so a route with three pages shows 1, 2 and 3.
        for (var i = 0; i < SelectedRoute.Pages.Count; i++)
        {
            var page = SelectedRoute.Pages[i];
            page.PageIndex = i + 1;
            page.IsPageNumbersInitialized = true;
        }

        // This expects the route to have at least one page.
        SelectedRoute.Pages[0].IconState = WizardPageIconState.SelectedIcon;
    }

    private void OnProgrammingKeyDriversDetected()
    {
        // The driver is paired before the flag is cleared.
        _driverHelper.PairMiniLinkProgrammingKeyDriver();
        IsProgrammingKeyDriverMissing = false;
    }

    /// <summary>
    /// The toolkit generates ShowProgrammingKeyDriverInstructionsCommand from this method.
    /// </summary>
    [RelayCommand]
    private void ShowProgrammingKeyDriverInstructions()
        => WebHelper.OpenUrl(UserInterfaceConstants.ProgrammingKeyDriverInstallation);
}
