/*
 * Holds the observable state that the devices page binds to: eight menu items for device requests,
 * two flags for the premises filter and the user's right to manage premises, and the overflow
 * button bar items. The CommunityToolkit generator turns each [ObservableProperty] field into a
 * public property that raises PropertyChanged when assigned.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using MaterialDesignThemes.Wpf;
using JaldaTra.Shared;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common.Controls.OverflowButtonBar;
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
        /// The generated property drops the underscore and capitalises the name, giving
        /// RequestConnectionTestMenuItem, which is the name bindings must use.
        /// </summary>
        [ObservableProperty] private MenuItem _requestConnectionTestMenuItem;

        [ObservableProperty] private MenuItem _requestDeviceSetupRefreshMenuItem;

        [ObservableProperty] private MenuItem _markForClearingMenuItem;

        [ObservableProperty] private MenuItem _requestMainMenuItem;

        [ObservableProperty] private MenuItem _requestAuditTrailsForOnlineDeviceMenuItem;

        [ObservableProperty] private MenuItem _requestRebootMenuItem;

        [ObservableProperty] private MenuItem _requestSoftwareUpdateMenuItem;

        [ObservableProperty] private MenuItem _requestDiagnosticsLogsMenuItem;

        [ObservableProperty] private bool _isPremisesFilterVisible;

        [ObservableProperty] private bool _hasUserManagePremisesRight;

        /// <summary>
        /// Replacing the whole collection goes through the generated setter and notifies. Adding or
        /// removing items is reported by ObservableCollection itself.
        /// </summary>
        [ObservableProperty]
        private ObservableCollection<OverflowButtonBarItemViewModel> _overflowButtonBarItems;
    }
}
