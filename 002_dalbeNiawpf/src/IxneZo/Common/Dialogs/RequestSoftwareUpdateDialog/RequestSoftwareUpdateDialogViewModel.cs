using System;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Devices;
using dalbeNia.wpf.IxneZo.Messages;
using MaterialDesignThemes.Wpf;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Presentation;
using JaldaTra.Shared.NetworkModules;

namespace dalbeNia.wpf.IxneZo.Common.Dialogs.RequestSoftwareUpdateDialog;

public partial class RequestSoftwareUpdateDialogViewModel : ObservableValidatorBase
{
    #region Fields

    /// <summary>
    /// The messenger
    /// </summary>
    private readonly IMessenger _messenger;

    /// <summary>
    /// Message service
    /// </summary>
    private readonly IMessageService _messageService;

    /// <summary>
    /// Online device commands
    /// </summary>
    private readonly INetworkModuleClient _onlineDeviceCommands;

    /// <summary>
    /// Online device queries
    /// </summary>
    private readonly INetworkModuleService _onlineDeviceQueries;

    /// <summary>
    /// Main text property
    /// </summary>
    [ObservableProperty]
    private string _mainText = string.Empty;

    /// <summary>
    /// Note text
    /// </summary>
    [ObservableProperty]
    private string _note = string.Empty;

    /// <summary>
    /// Gets or sets a value indicating whether the note is visible
    /// </summary>
    [ObservableProperty]
    private bool _isNoteVisible;

    /// <summary>
    /// Gets or sets the network module id
    /// </summary>
    [ObservableProperty]
    private Guid _networkModuleId;

    /// <summary>
    /// Gets or sets the name of the online device
    /// </summary>
    [ObservableProperty]
    private string _onlineDeviceName = string.Empty;

    /// <summary>
    /// Gets or sets the new software version
    /// </summary>
    [ObservableProperty]
    private int _newSoftwareVersion;

    /// <summary>
    /// Gets or sets a value indicating whether the new software version is available
    /// </summary>
    [ObservableProperty]
    private bool _isNewSoftwareVersionAvailable;

    /// <summary>
    /// Gets or sets the dialog icon
    /// </summary>
    [ObservableProperty]
    private RequestSoftwareUpdateIconState _dialogIcon;

    /// <summary>
    /// Gets or sets the dialog state
    /// </summary>
    [ObservableProperty]
    private RequestSoftwareUpdateDialogState _dialogState;

    /// <summary>
    /// Gets or sets the dialog button
    /// </summary>
    [ObservableProperty]
    private RequestSoftwareUpdateButtonState _dialogButton;

    /// <summary>
    /// Gets or sets a value indicating whether the cancel button is visible
    /// </summary>
    [ObservableProperty]
    private bool _isCancelButtonVisible;

    /// <summary>
    /// Gets or sets a value indicating whether the try again button is visible
    /// </summary>
    [ObservableProperty]
    private bool _isTryAgainButtonVisible;

    /// <summary>
    /// Error text
    /// </summary>
    [ObservableProperty]
    private string _errorText = string.Empty;

    /// <summary>
    /// Gets or sets a value indicating whether an error message is visible
    /// </summary>
    [ObservableProperty]
    private bool _isErrorVisible;

    #endregion

    public RequestSoftwareUpdateDialogViewModel(INetworkModuleClient onlineDeviceCommands,
                                                 IMessageService messageService,
                                                 INetworkModuleService onlineDeviceQueries,
                                                 IMessenger messenger)
    {
        _onlineDeviceCommands = onlineDeviceCommands;
        _messageService = messageService;
        _onlineDeviceQueries = onlineDeviceQueries;
        _messenger = messenger;
    }

    #region Public methods

    /// <summary>
    /// Initializes the dialog
    /// </summary>
    public void InitializeDialog()
    {
        // The state is set and applied before the query starts, so the spinner and the "checking"
        // text are visible while the device is asked.
        DialogState = RequestSoftwareUpdateDialogState.CheckUpdates;
        UpdateDialog();
        // The check is started without being awaited, so this method returns while the spinner
        // state is showing, and the result is applied later by the check's own call to
        // UpdateDialog.
        CheckAvailableSoftwareUpdatesAsync();
    }

    /// <summary>
    /// The toolkit generates TryAgainCommand from this method, removing the "Async" suffix.
    /// </summary>
    [RelayCommand]
    public async Task TryAgainAsync()
    {
        // Retrying resets the dialog to the checking state first and, unlike InitializeDialog,
        // awaits the check.
        DialogState = RequestSoftwareUpdateDialogState.CheckUpdates;
        UpdateDialog();
        await CheckAvailableSoftwareUpdatesAsync();
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Checks if a software update is available
    /// </summary>
    private async Task CheckAvailableSoftwareUpdatesAsync()
    {
        try
        {
            var response = await _onlineDeviceQueries.GetNetworkModuleStatus(NetworkModuleId);
            NewSoftwareVersion = response.RetryLimit;
            // Any positive version moves to the confirmation step. Zero or a negative value is
            // treated as "up to date".
            DialogState = response.RetryLimit is > 0 ? RequestSoftwareUpdateDialogState.ConfirmUpdate : RequestSoftwareUpdateDialogState.SoftwareUpToDate;
        }
        catch (IxneZoRestException ex)
        {
            // ErrorText is filled here because the CheckingUpdatesFailed branch of UpdateDialog
            // shows the error but never sets or clears its text.
            ErrorText = string.Format(DevicesStrings.CheckForSoftwareUpdatesError, ex);
            DialogState = RequestSoftwareUpdateDialogState.CheckingUpdatesFailed;
        }
        // This runs after success and after a caught IxneZoRestException. Any other exception
        // leaves before it, and the dialog keeps its spinner state.
        UpdateDialog();
    }

    /// <summary>
    /// Updates the dialog
    /// </summary>
    /// <exception cref="NotImplementedException"></exception>
    private void UpdateDialog()
    {
        switch (DialogState)
        {
            case RequestSoftwareUpdateDialogState.CheckUpdates:

                DialogIcon = RequestSoftwareUpdateIconState.Spinner;
                MainText = string.Format(DevicesStrings.CheckingForSoftwareUpdates, OnlineDeviceName);
                Note = string.Empty;
                IsNoteVisible = false;
                // A retry comes back through this state, so the previous error text and its
                // visibility are reset here.
                ErrorText = string.Empty;
                IsErrorVisible = false;
                IsErrorVisible = false;
                DialogButton = RequestSoftwareUpdateButtonState.Abort;
                IsCancelButtonVisible = false;
                IsTryAgainButtonVisible = false;
                break;

            // ErrorText is left untouched so the message set by the failed check stays visible.
            case RequestSoftwareUpdateDialogState.CheckingUpdatesFailed:

                DialogIcon = RequestSoftwareUpdateIconState.Error;
                MainText = string.Format(DevicesStrings.UnableToCheckForSoftwareUpdates, OnlineDeviceName);
                Note = string.Empty;
                IsNoteVisible = false;
                IsErrorVisible = true;
                DialogButton = RequestSoftwareUpdateButtonState.Close;
                IsCancelButtonVisible = false;
                IsTryAgainButtonVisible = true;
                break;

            case RequestSoftwareUpdateDialogState.SoftwareUpToDate:

                DialogIcon = RequestSoftwareUpdateIconState.Approve;
                MainText = string.Format(DevicesStrings.SoftwareIsUpToDate, OnlineDeviceName);
                Note = string.Empty;
                IsNoteVisible = false;
                ErrorText = string.Empty;
                IsErrorVisible = false;
                DialogButton = RequestSoftwareUpdateButtonState.Close;
                IsCancelButtonVisible = false;
                IsTryAgainButtonVisible = false;
                break;

            case RequestSoftwareUpdateDialogState.ConfirmUpdate:

                DialogIcon = RequestSoftwareUpdateIconState.Warning;
                var firstText = NewSoftwareVersion == 0 ? DevicesStrings.NewSoftwareVersionAvailableWithoutVersionNumber : string.Format(DevicesStrings.NewSoftwareVersionAvailableWithVersionNumber, NewSoftwareVersion);
                MainText = firstText + " " + string.Format(DevicesStrings.RequestSoftwareUpdateConfirmation, OnlineDeviceName);
                Note = string.Format(DevicesStrings.RequestSoftwareUpdateNote);
                IsNoteVisible = true;
                ErrorText = string.Empty;
                IsErrorVisible = false;
                DialogButton = RequestSoftwareUpdateButtonState.RequestUpdate;
                IsCancelButtonVisible = true;
                IsTryAgainButtonVisible = false;
                break;

            // Every value of RequestSoftwareUpdateDialogState needs its own case here, otherwise
            // showing that state throws.
            default:
                throw new NotImplementedException("Unknown request software update dialog state");
        }
    }

    /// <summary>
    /// Sends a software update request to the online device
    /// </summary>
    [RelayCommand]
    private async Task SendSoftwareUpdateRequest()
    {
        try
        {
            await _onlineDeviceCommands.SetNetworkModuleTaskAsync(NetworkModuleId, null, 7200, 10800, NetworkModuleTaskType.Update);
            var messageText = string.Format(DevicesStrings.RequestSoftwareUpdateSucceeded, OnlineDeviceName);
            // The snackbar is only sent after the device task request returned without an
            // exception.
            _messenger.Send<ShowSnackbarMessage>(new ShowSnackbarMessage(messageText, false, TimeSpan.FromSeconds(UserInterfaceConstants.DefaultSnackbarDuration)));

        }
        catch (IxneZoRestException ex)
        {
            // On a REST failure the exception text and its stack trace are shown instead of the
            // snackbar.
            _messageService.ShowError(ex.ToString(), ex.StackTrace ?? string.Empty);
        }
        finally
        {
            // The dialog is closed in every outcome, after the snackbar or the error message,
            // including when an exception other than IxneZoRestException leaves the method.
            DialogHost.CloseDialogCommand.Execute(null, null);
        }
    }

    #endregion
}
