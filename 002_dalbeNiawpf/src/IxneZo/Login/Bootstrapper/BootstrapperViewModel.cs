using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.ComponentModel;
using MaterialDesignThemes.Wpf;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common.Dialogs;
using dalbeNia.wpf.IxneZo.Login.Common;
using JaldaTra.Presentation;

namespace dalbeNia.wpf.IxneZo.Login.Bootstrapper;

public partial class BootstrapperViewModel : LoginObservableValidatorBase
{
    private readonly IUpdateProvider _updateProvider;

    public BootstrapperViewModel(ICognitoAuthService authenticationProvider, IMessageService messageService,
        ILocalizationService localizationService, ISharedLoginDataService sharedLoginDataService,
        IUpdateProvider updateProvider, ISnackbarMessageQueue snackbarMessageQueue,
        IDispatcherHelper dispatcherHelper) : base(authenticationProvider, messageService, sharedLoginDataService,
        snackbarMessageQueue, dispatcherHelper, localizationService)
    {
        _updateProvider = updateProvider;
    }

    public override void UpdateLocalization()
    {
        // Reassigning these raises change notifications, so bound progress texts switch to the
        // newly chosen language. The field initializers only cover the language active at
        // construction.
        UpdateInProgressInfoText = LoginStrings.UpdateInProgressInfo;
        DownloadingUpdateText = LoginStrings.DownloadingUpdate;
        base.UpdateLocalization();
    }

    [ObservableProperty] private string _updateInProgressInfoText = LoginStrings.UpdateInProgressInfo;
    [ObservableProperty] private string _downloadingUpdateText = LoginStrings.DownloadingUpdate;

    /// <summary>
    /// One pass of the steps after sign-in: finished once no update is pending; otherwise it waits a
    /// moment before the caller tries again.
    /// </summary>
    public bool PerformBootstrapingProcess()
    {
        if (!_updateProvider.HasUpdate)
        {
            return true;
        }

        Thread.Sleep(1000);
        return false;
    }

    public async Task UpdateAndRestart()
    {
        // Only UpdateException is caught and shown in an error dialog. Any other exception
        // propagates to the awaiting caller.
        try
        {
            await _updateProvider.InstallUpdateAsync(false);
        }
        catch (UpdateException le)
        {
            GenericDialogHandler.ShowErrorDialog(le);
        }
    }
}
