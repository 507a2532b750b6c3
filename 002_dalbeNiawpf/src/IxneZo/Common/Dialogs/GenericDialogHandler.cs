/*
 * Opens the application's modal dialogs through static helpers. Error reports get their own
 * top-level window, built on the WPF dispatcher. Every other dialog goes through MaterialDesign's
 * DialogHost.Show, either into the host named by the caller or into
 * UserInterfaceConstants.MainDialog, and awaits the value the dialog closes with. Most helpers
 * first resolve a view model from the IViewModelLocator and assign its properties, some then call
 * InitializeDialog, and only then show the view. The close value is cast to a string, bool or
 * status, and a null result is mapped to a fixed default, so callers never see null from the bool
 * and status helpers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using dalbeNia.wpf.IxneZo.Common.Dialogs.AddTimeZoneDialog;
using dalbeNia.wpf.IxneZo.Common.Dialogs.BlockKeyDialog;
using dalbeNia.wpf.IxneZo.Common.Dialogs.DeleteSydetoIdDialog;
using dalbeNia.wpf.IxneZo.Common.Dialogs.DiagnosticsConfirmationDialog;
using dalbeNia.wpf.IxneZo.Common.Dialogs.RequestRebootDialog;
using dalbeNia.wpf.IxneZo.Common.Dialogs.RequestSoftwareUpdateDialog;
using dalbeNia.wpf.IxneZo.Common.Dialogs.UnblockKeyDialog;
using dalbeNia.wpf.IxneZo.Devices;
using dalbeNia.wpf.IxneZo.Devices.ClearLocksDialog;
using dalbeNia.wpf.IxneZo.FrontPage;
using dalbeNia.wpf.IxneZo.Keys.BlocklistGroups.NameDialog;
using dalbeNia.wpf.IxneZo.Login;
using dalbeNia.wpf.IxneZo.VersionInfo;
using MaterialDesignThemes.Wpf;
using JaldaTra.Application.Common.StyledInline;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Shared;
using JaldaTra.Shared.OnlineDevices;
using UserInterfaceConstants = JaldaTra.Presentation.UserInterfaceConstants;

namespace dalbeNia.wpf.IxneZo.Common.Dialogs;

public static partial class GenericDialogHandler
{
    /// <summary>
    /// Fixed dialog widths in WPF device-independent units. The error, block, unblock, clear-locks
    /// and read-audit-trail dialogs share this default.
    /// </summary>
    private const int DefaultDialogWidth = 440;
    /// <summary>
    /// Also used as the width of the software update dialog.
    /// </summary>
    private const int DeleteSydetoIdDialogWidth = 390;
    private const int ReleaseNoteDialogWidth = 600;
    private const int ReleaseNoteDialogHeight = 600;
    /// <summary>
    /// Also used as the width of the diagnostics confirmation dialog.
    /// </summary>
    private const int ConfirmationDialogWithStyledTextsWidth = 390;
    private const int RequestRebootDialogWidth = 440;
    
    /// <summary>
    /// Turns an exception into a message and a details text for the window-based error dialog. C#
    /// tests the cases from top to bottom, so an exception that matches both typed cases takes the
    /// bad-gateway branch.
    /// </summary>
    public static void ShowErrorDialog(Exception exception)
    {
        switch (exception)
        {
            // Bad gateway
            case IxneZoBadGatewayException badGatewayException:
            {
                // This is an error from the IxneZo REST API, so we show a special error message to the user
                ShowErrorDialog(LoginStrings.UnableToConnectToTheServerPleaseTryAgainLater + " (502)", badGatewayException.ResponseBody);
                // Only the response body is shown as details here, with no stack trace.
                return;
            }
            // IxneZo Rest exception
            case IxneZoRestException restException:
            {
                // This is an error from the IxneZo REST API, so we show a special error message to the user
                StringBuilder sb = new StringBuilder();
                // The details text is built as the prettified REST info, then a "Stacktrace:"
                // header, an empty line, and the full exception text.
                sb.AppendLine(restException.Prettify());
                sb.AppendLine("Stacktrace:");
                sb.AppendLine();
                sb.AppendLine(exception.ToString());
                
                ShowErrorDialog(exception.Message, sb.ToString());
                return;
            }
            // Exception.ToString includes the type, the message and the stack trace, so the
            // details text keeps full diagnostic information.
            default:
                // An unexpected error occured, show this to the user
                ShowErrorDialog(exception.Message, exception.ToString());
            break;
        }
    }

    /// <summary>
    /// Uses a separate window instead of a DialogHost, so it does not depend on any named host.
    /// Dispatcher.Invoke runs the lambda on the UI thread and waits for it, so the caller can be on
    /// a background thread and stays blocked until the modal window closes.
    /// </summary>
    public static void ShowErrorDialog(string message, string details)
    {
        Application.Current.Dispatcher.Invoke(() =>
        {
            // Hidden from the taskbar and kept above other windows so the error is not lost behind
            // the main window.
            GenericDialogWindow dialog = new GenericDialogWindow { ShowInTaskbar = false, Topmost = true };
            GenericDialogBaseViewModel dialogBaseViewModel = new GenericDialogBaseViewModel
            {
                DialogTitle = DialogStrings.ErrorDialogTitle,
                DialogIconPath = "pack://application:,,,/dalbenia.wpf;component/Resources/IxneZo/Icons/ErrorDialog.svg",
                DialogText = message,
                DialogDetailedText = details,
            };

            ErrorDialogContentViewModel contentViewModel = new ErrorDialogContentViewModel
            {
                DialogBaseViewModel = dialogBaseViewModel
            };

            // The two view models point at each other: the content holds the base and the base
            // holds the content. Both links are set before the DataContext is assigned, so
            // bindings see the complete pair.
            dialogBaseViewModel.ContentViewModel = contentViewModel;

            dialog.DataContext = dialogBaseViewModel;
            dialog.ShowDialog();
        });
    }
    
    /// <summary>
    /// Completes when the dialog closes. Any close value is ignored.
    /// </summary>
    public static async Task ShowInfoDialog(string dialogTitle, string message, string dialogHost)
    {
        await DialogHost.Show(new InfoDialogContent
        {
            Title = dialogTitle,
            Message = message
        }, dialogHost);
    }
    
    /// <summary>
    /// Same as the overload above, but with an explicit width on the content.
    /// </summary>
    public static async Task ShowInfoDialog(string dialogTitle, string message, string dialogHost, double width)
    {
        await DialogHost.Show(new InfoDialogContent
        {
            Width = width,
            Title = dialogTitle,
            Message = message
        }, dialogHost);
    }
    
    /// <summary>
    /// Only StyledMessage is filled, from the parsed markup, and the plain Message stays
    /// unset.
    /// </summary>
    public static async Task ShowFormattedInfoDialog(string dialogTitle, string formattedMessage, string dialogHost)
    {
        await DialogHost.Show(new InfoDialogContent
        {
            Title = dialogTitle,
            StyledMessage = RichTextParser.Parse(formattedMessage)
        }, dialogHost);
    }
    
    /// <summary>
    /// The given time zones become the choices in the view model. The close value must be a string
    /// or null for the cast to succeed.
    /// </summary>
    public static async Task<string?> ShowAddTimeZoneDialog(List<string> availableTimeZonesList, string dialogHost)
    {
        AddTimeZoneDialogViewModel? addTimeZoneDialogViewModel =
            new AddTimeZoneDialogViewModel(availableTimeZonesList)
            {
                DialogTitle = DevicesStrings.AddTImeZoneDialog_AddNewTimeZone,
                DialogText = DevicesStrings.AddTimeZoneDialog_AddNewTimeZoneSupportText,
                IconPath = "pack://application:,,,/dalbenia.wpf;component/Resources/IxneZo/Icons/Add primary color.svg",
                PrimaryButtonText = CommonStrings.Add
            };
        
        object? result = await DialogHost.Show(
            new AddTimeZoneDialog.AddTimeZoneDialog
            {
                DataContext = addTimeZoneDialogViewModel
            }, dialogHost);
        
        string? resultText = (string?)result;
        
        // Both a null result, for example a dialog closed without a value, and an empty string are
        // reported as null.
        if (!string.IsNullOrEmpty(resultText))
        {
            return resultText;
        }
        
        return null;
    }
    
    /// <summary>
    /// Reuses the add-time-zone dialog with an empty list passed to the view model, and only the
    /// texts, icon and button label change. The empty-to-null handling below is the same.
    /// </summary>
    public static async Task<string?> ShowChangeDefaultTimeZoneDialog(string dialogHost)
    {
        AddTimeZoneDialogViewModel? addTimeZoneDialogViewModel =
            new AddTimeZoneDialogViewModel([])
            {
                DialogTitle = FrontPageStrings.ChangeDefaultTimeZoneDialog_Title,
                DialogText = FrontPageStrings.ChangeDefaultTimeZoneDialog_Text,
                IconPath = "pack://application:,,,/dalbenia.wpf;component/Resources/IxneZo/Icons/edit.svg",
                PrimaryButtonText = SharedStrings.Change
            };
        
        object? result = await DialogHost.Show(
            new AddTimeZoneDialog.AddTimeZoneDialog
            {
                DataContext = addTimeZoneDialogViewModel
            }, dialogHost);
        
        string? resultText = (string?)result;
        
        if (!string.IsNullOrEmpty(resultText))
        {
            return resultText;
        }
        
        return null;
    }
    
    /// <summary>
    /// The name, device count and existing names go into the view model. A null close value becomes
    /// an empty string, so callers test for empty rather than for null.
    /// </summary>
    public static async Task<string> ShowNameBlocklistGroupDialog(
        string name, int? amountOfDevices, string dialogHost, List<string> currentNames)
    {
        object? result = await DialogHost.Show(
            new EnterBlocklistGroupNameDialog
            {
                DataContext = new EnterBlocklistGroupNameViewModel(name, amountOfDevices, currentNames)
            }, dialogHost);

        return (string?)result ?? string.Empty;
    }

    /// <summary>
    /// Always shown in the main dialog host. A null close value becomes false, and any other value
    /// must be a bool for the unboxing cast.
    /// </summary>
    public static async Task<bool> ShowConfirmationDialogWithStyledTexts(
        string question, string details, string note, bool isNoteVisible, string acceptButton, string cancelButton)
    {
        object? result = await DialogHost.Show(
            new ConfirmationDialogWithStyledTexts(question, details, note, isNoteVisible, acceptButton, cancelButton)
            {
                Width = ConfirmationDialogWithStyledTextsWidth
            }, UserInterfaceConstants.MainDialog);
            
        return (bool)(result ?? false);
    }

    /// <summary>
    /// The view model comes fully from the locator, and the caller gets only the bool the dialog
    /// closes with, with null read as false.
    /// </summary>
    public static async Task<bool> ShowReadAuditTrailDialog(IViewModelLocator viewModelLocator)
    {
        var readAuditTrailDialogViewModel = viewModelLocator.Resolve<ReadAuditTrailDialogViewModel>();
        
        object? result = await DialogHost.Show(
            new ReadAuditTrailDialog
            {
                Width = DefaultDialogWidth,
                DataContext = readAuditTrailDialogViewModel
            }, UserInterfaceConstants.MainDialog);
            
        return (bool)(result ?? false);
    }

    /// <summary>
    /// The lock ids are passed to the locator as a resolve argument rather than assigned
    /// afterwards. The close value is not used.
    /// </summary>
    public static async Task ShowClearLocksDialog(IViewModelLocator viewModelLocator, List<Guid> lockIds)
    {
        var clearLocksDialogViewModel = viewModelLocator.Resolve<ClearLocksDialogViewModel>(lockIds);
        await DialogHost.Show(new ClearLocksDialog
        {
            Width = DefaultDialogWidth,
            DataContext = clearLocksDialogViewModel
        }, UserInterfaceConstants.MainDialog);
    }

    /// <summary>
    /// User name, key id and key type are set on the resolved view model before the view is
    /// created, so its bindings see them from the start.
    /// </summary>
    public static async Task<bool> ShowUnblockKeyDialog(
        IViewModelLocator viewModelLocator, string userName, string keyId, JaldaTra.Shared.Keys.KeyType keyType)
    {
        UnblockKeyDialogViewModel unblockKeyDialogViewModel = viewModelLocator.Resolve<UnblockKeyDialogViewModel>();
        unblockKeyDialogViewModel.UserName = userName;
        unblockKeyDialogViewModel.KeyId = keyId;
        unblockKeyDialogViewModel.KeyType = keyType;

        object? result = await DialogHost.Show(
            new UnblockKeyDialog.UnblockKeyDialog
            {
                Width = DefaultDialogWidth,
                DataContext = unblockKeyDialogViewModel
            }, UserInterfaceConstants.MainDialog);

        return (bool)(result ?? false);
    }
    
    /// <summary>
    /// Resolves the view model and shows the dialog at the default width. The close value is not
    /// used.
    /// </summary>
    public static async Task ShowReadKeyFobAuditTrailsDialog(IViewModelLocator viewModelLocator)
    {
        var readKeyFobAuditTrailsDialogViewModel = viewModelLocator.Resolve<ReadKeyFobAuditTrailsDialogViewModel>();
        await DialogHost.Show(new ReadKeyFobAuditTrailsDialog
        {
            Width = DefaultDialogWidth,
            DataContext = readKeyFobAuditTrailsDialogViewModel
        }, UserInterfaceConstants.MainDialog);
    }

    /// <summary>
    /// GetVersionInfo is awaited before the dialog opens, so the dialog appears only once that call
    /// has completed. Width and height are both fixed at 600.
    /// </summary>
    public static async Task ShowReleaseNoteDialog(IViewModelLocator viewModelLocator)
    {
        VersionInfoDialogViewModel vm = viewModelLocator.Resolve<VersionInfoDialogViewModel>();
        await vm.GetVersionInfo();
        
        await DialogHost.Show(new VersionInfoDialog
        {
            Height = ReleaseNoteDialogHeight,
            Width = ReleaseNoteDialogWidth,
            DataContext = vm
        }, UserInterfaceConstants.MainDialog);
    }

    /// <summary>
    /// Same pattern as the unblock dialog, plus ShowNote, which the caller controls.
    /// </summary>
    public static async Task<bool> ShowBlockKeyDialog(
        IViewModelLocator viewModelLocator, string userName, string keyId, bool showNote, JaldaTra.Shared.Keys.KeyType type)
    {
        BlockKeyDialogViewModel blockKeyDialogViewModel = viewModelLocator.Resolve<BlockKeyDialogViewModel>();
        blockKeyDialogViewModel.UserName = userName;
        blockKeyDialogViewModel.KeyId = keyId;
        blockKeyDialogViewModel.ShowNote = showNote;
        blockKeyDialogViewModel.KeyType = type;

        object? result = await DialogHost.Show(
            new BlockKeyDialog.BlockKeyDialog
            {
                Width = DefaultDialogWidth,
                DataContext = blockKeyDialogViewModel
            }, UserInterfaceConstants.MainDialog);

        return (bool)(result ?? false);
    }

    /// <summary>
    /// InitializeDialog is called only after UserName and IsNoteVisible are assigned. The dialog is
    /// shown in the host the caller names.
    /// </summary>
    public static async Task<DeleteSydetoIdStatus> ShowDeleteSydetoIdDialog(
        IViewModelLocator viewModelLocator, string userName, bool showNote, string dialogHost)
    {
        DeleteSydetoIdDialogViewModel deleteSydetoIdDialogViewModel = viewModelLocator.Resolve<DeleteSydetoIdDialogViewModel>();
        deleteSydetoIdDialogViewModel.UserName = userName;
        deleteSydetoIdDialogViewModel.IsNoteVisible = showNote;
        
        deleteSydetoIdDialogViewModel.InitializeDialog();
        
        object? result = await DialogHost.Show(
            new DeleteSydetoIdDialog.DeleteSydetoIdDialog
            {
                Width = DeleteSydetoIdDialogWidth,
                DataContext = deleteSydetoIdDialogViewModel
            }, dialogHost);
        
        // A null close value maps to DeletionFailed, so a dialog closed without a status is
        // reported to the caller as a failed deletion.
        return (DeleteSydetoIdDialog.DeleteSydetoIdStatus)(result ?? DeleteSydetoIdDialog.DeleteSydetoIdStatus.DeletionFailed);
    }
    
    /// <summary>
    /// Network module id, device name, any existing requested reboot time (null when none) and the
    /// device time zone id are all set before InitializeDialog runs.
    /// </summary>
    public static async Task ShowRequestRebootDialog(
        IViewModelLocator viewModelLocator, Guid networkModuleGuid, string onlineDeviceName, DateTime? rebootTime,
        string deviceTimeZoneId)
    {
        var dialogViewmodel = viewModelLocator.Resolve<RequestRebootDialogViewModel>();
        dialogViewmodel.NetworkModuleId = networkModuleGuid;
        dialogViewmodel.OnlineDeviceName = onlineDeviceName;
        dialogViewmodel.ExistingRequestedRebootTime = rebootTime;
        dialogViewmodel.DeviceTimeZoneId = deviceTimeZoneId;
        
        dialogViewmodel.InitializeDialog();
        
        await DialogHost.Show(
            new RequestRebootDialog.RequestRebootDialog
            {
                Width = RequestRebootDialogWidth,
                DataContext = dialogViewmodel
            }, UserInterfaceConstants.MainDialog);
    }
    
    /// <summary>
    /// Same set-then-initialize order as the reboot dialog, but with only the module id and device
    /// name. The close value is not used.
    /// </summary>
    public static async Task ShowRequestSoftwareUpdateDialog(
        IViewModelLocator viewModelLocator, Guid networkModuleId, string onlineDeviceName)
    {
        var dialogViewmodel = viewModelLocator.Resolve<RequestSoftwareUpdateDialogViewModel>();
        dialogViewmodel.NetworkModuleId = networkModuleId;
        dialogViewmodel.OnlineDeviceName = onlineDeviceName;
        
        dialogViewmodel.InitializeDialog();
        
        await DialogHost.Show(
            new dalbeNia.wpf.IxneZo.Common.Dialogs.RequestSoftwareUpdateDialog.RequestSoftwareUpdateDialog
            {
                Width = DeleteSydetoIdDialogWidth,
                DataContext = dialogViewmodel
            }, UserInterfaceConstants.MainDialog);
    }

    /// <summary>
    /// Shows a confirmation dialog for a diagnostic operation.
    /// </summary>
    /// <param name="question">The main question text to display</param>
    /// <param name="details">Additional details or context for the operation</param>
    /// <param name="acceptButton">Text for the accept button</param>
    /// <param name="cancelButton">Text for the cancel button</param>
    /// <param name="deviceType">Type of device being diagnosed</param>
    /// <param name="deviceName">Name of the device being diagnosed</param>
    /// <param name="timeLeft">Remaining diagnostic mode time</param>
    /// <returns>True if user confirmed the action, false if cancelled</returns>
    public static async Task<bool> ShowDiagnosticsConfirmationDialog(
        string question,
        string details, 
        string acceptButton, 
        string cancelButton,
        OnlineDeviceType deviceType,
        string deviceName,
        TimeSpan timeLeft)
    {
        // The height is capped at the current height of the main window's content. When the window
        // or its content is missing, the cap falls back to positive infinity, which means no
        // limit. For example, content 700 units tall limits the dialog to 700.
        object? result = await DialogHost.Show(
            new DiagnosticsConfirmationDialog.DiagnosticsConfirmationDialog(question, details, acceptButton, cancelButton, deviceType, deviceName, timeLeft)
            {
                Width = ConfirmationDialogWithStyledTextsWidth,
                MaxHeight = (((dalbeNia.wpf.Common.WpfWindowScaler.MainWpfWindow)?.Content as FrameworkElement)?.ActualHeight ?? double.PositiveInfinity) 
            }, UserInterfaceConstants.MainDialog);
            
        // A null close value becomes false, the same as a cancel.
        return (bool)(result ?? false);
    }
}
