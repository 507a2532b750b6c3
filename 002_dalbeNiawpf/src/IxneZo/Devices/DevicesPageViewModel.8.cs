using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using MaterialDesignThemes.Wpf;
using JaldaTra.Application.Interfaces.Devices;
using JaldaTra.Application.Interfaces.OverflowMenu;
using JaldaTra.Domain.Common.Dto.Devices;
using JaldaTra.Domain.Common.Enums;
using JaldaTra.Domain.Common.Enums.Devices;
using JaldaTra.Domain.Common.OperationResult;
using JaldaTra.Presentation.Common;
using JaldaTra.Presentation.Common.Enums.Devices;
using JaldaTra.Presentation.Common.Events;
using JaldaTra.Presentation.Common.Interfaces;
using JaldaTra.Presentation.Common.Interfaces.Messages;
using JaldaTra.Shared;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.AppFunctionalities.PersonalMerge;
using dalbeNia.wpf.IxneZo.Common.Controls.OverflowButtonBar;
using dalbeNia.wpf.IxneZo.Common.Controls.OverflowButtonBar.Models;
using dalbeNia.wpf.IxneZo.Common.Dialogs.GenericDialogs.Interfaces;
using dalbeNia.wpf.IxneZo.Common.Dialogs.UpdateDialog;
using dalbeNia.wpf.IxneZo.Common.Dialogs.UpdateDialog.Validators;
using dalbeNia.wpf.IxneZo.Common.Interfaces.MembersDialogs;
using dalbeNia.wpf.IxneZo.Common.Interfaces.OverflowButtonBar;
using dalbeNia.wpf.IxneZo.Common.ListPages;
using dalbeNia.wpf.IxneZo.Devices.Dialogs.AddDialog;
using dalbeNia.wpf.IxneZo.Devices.Dialogs.AddDialog.Validators;
using dalbeNia.wpf.IxneZo.Devices.Dialogs.NewDeviceDialog.Validators;
using dalbeNia.wpf.IxneZo.Devices.Dialogs.PairDialog.Validators;
using dalbeNia.wpf.IxneZo.Persons;
using Microsoft.Xaml.Behaviors;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Devices
{
    public partial class DevicesPageViewModel : PremisesFilterPage
    {
        /// <summary>
        /// The toolkit generates a public property for each field, such as
        /// RequestConnectionTestMenuItem, which raises PropertyChanged. Assign through that
        /// property, because writing the field directly leaves bound views stale.
        /// </summary>
        [ObservableProperty] private MenuItem _requestConnectionTestMenuItem;

        [ObservableProperty] private MenuItem _requestDeviceSetupRefreshMenuItem;

        [ObservableProperty] private MenuItem _markForClearingMenuItem;

        [ObservableProperty] private MenuItem _requestMainMenuItem;

        [ObservableProperty] private MenuItem _requestAuditTrailsForOnlineDeviceMenuItem;

        [ObservableProperty] private MenuItem _requestRebootMenuItem;

        [ObservableProperty] private MenuItem _requestSoftwareUpdateMenuItem;

        [ObservableProperty] private MenuItem _requestDiagnosticsLogsMenuItem;

        /// <summary>
        /// Generated as IsPremisesFilterVisible, so bindings see each change made through the
        /// generated setter.
        /// </summary>
        [ObservableProperty] private bool _isPremisesFilterVisible;

        [ObservableProperty] private bool _hasUserManagePremisesRight;

        /// <summary>
        /// Replacing the whole collection is announced through the generated property. Adding or
        /// removing items is announced by the ObservableCollection itself, so views follow both
        /// kinds of change.
        /// </summary>
        [ObservableProperty]
        private ObservableCollection<OverflowButtonBarItemViewModel> _overflowButtonBarItems;
    }
}
