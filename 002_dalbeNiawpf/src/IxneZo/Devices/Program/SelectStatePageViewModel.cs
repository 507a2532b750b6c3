/*
 * Backs a wizard page where the user picks a programming action for a set of locking devices. The
 * CommunityToolkit source generators turn the annotated fields into notifying properties: error
 * and removal flags, show/hide link texts and lists of removed devices. The computed collections
 * filter SelectedLockingDevices by IsSelected and by device type or work type, and they rebuild on
 * every read. The constructor gives the nested additional-info view model this page's removal and
 * undo handlers and the same device collection, so both models work on one shared list.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.Controls.Wizard;
using JaldaTra.Application.Common.Wizards;
using JaldaTra.Presentation;
using JaldaTra.Shared.Locks;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.IxneZo.Common.Mappers;
using JaldaTra.Shared;

namespace dalbeNia.wpf.IxneZo.Devices.Program
{
    public partial class SelectStatePageViewModel : IxneZoWizardPageBase
    {
        [ObservableProperty] private string _automationId;
        [ObservableProperty] private string _description;

        /// <summary>
        /// The count text is re-notified only when the property is assigned a new collection.
        /// Adding or removing items in the existing collection does not raise it through this
        /// attribute.
        /// </summary>
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(SelectedLockingDevicesCountText))]
        private ObservableCollection<LockViewModel> _selectedLockingDevices = [];

        /// <summary>
        /// Changing the action re-evaluates ShowDevicesRequiringAdditionalInfo, which depends on
        /// it.
        /// </summary>
        [ObservableProperty] [NotifyPropertyChangedFor(nameof(ShowDevicesRequiringAdditionalInfo))]
        private ProgrammingAction _selectedAction;

        /// <summary>
        /// Starts with empty text and no icon, so no error shows until another value is assigned.
        /// </summary>
        [ObservableProperty] private ActionItem? _invalidLocksListErrorText = new ActionItem
        {
            Text = string.Empty,
            Type = ActionItemIconType.None
        };

        [ObservableProperty] private bool _showTransferError;
        [ObservableProperty] private bool _showOnlyOneCanBeTransferredError;
        [ObservableProperty] private bool _showProgramError;
        [ObservableProperty] private bool _showOtaError;
        [ObservableProperty] private bool _showN501ClearingError;
        [ObservableProperty] private bool _showDraftLocksRemoved;
        [ObservableProperty] private bool _showN501ClearingDevicesRemoved;
        [ObservableProperty] private bool _showUtilizationLocksRemoved;
        [ObservableProperty] private bool _showOnlineLocksRemoved;
        [ObservableProperty] private bool _showS50LocksRemoved;
        [ObservableProperty] private bool _showDraftLockList;
        [ObservableProperty] private bool _showN501ClearingLockList;
        [ObservableProperty] private bool _showOnlineLockList;
        [ObservableProperty] private bool _showS50LockList;
        [ObservableProperty] private bool _showMultipleUtilizationLockList;
        /// <summary>
        /// The OTA action starts visible and the transfer action starts hidden.
        /// </summary>
        [ObservableProperty] private bool _showOtaAction = true;
        [ObservableProperty] private bool _showTransferAction;
        [ObservableProperty] private string _amountOfDraftStateLocks = string.Empty;

        /// <summary>
        /// Each link starts with the "show devices" text, which matches the hidden state of the
        /// Show...LockList flags that all default to false.
        /// </summary>
        [ObservableProperty]
        private string _linkToHideOrShowDraftLocks = ProgramLocksStrings.ProgramDevicesOTAErrorShowDevices;

        [ObservableProperty]
        private string _linkToHideOrShowS50Locks = ProgramLocksStrings.ProgramDevicesOTAErrorShowDevices;

        [ObservableProperty]
        private string _linkToHideOrShowOnlineLocks = ProgramLocksStrings.ProgramDevicesOTAErrorShowDevices;

        [ObservableProperty]
        private string _linkToHideOrShowUtilizationOnlineLocks = ProgramLocksStrings.ProgramDevicesOTAErrorShowDevices;

        [ObservableProperty]
        private string _linkToHideOrShowMarkedForClearingN501Devices =
            ProgramLocksStrings.ProgramDevicesOTAErrorShowDevices;

        [ObservableProperty] private string _removedDaftLocksText = string.Empty;
        [ObservableProperty] private string _removedN501ClearingDevicesText = string.Empty;
        [ObservableProperty] private string _removedOnlineLocksText = string.Empty;
        [ObservableProperty] private string _removedS50LocksText = string.Empty;
        [ObservableProperty] private string _removedUtilizationOnlineLocksText = string.Empty;

        /// <summary>
        /// Backs the hand-written LockSelectionHandler property, which skips notification when the
        /// value is equal.
        /// </summary>
        private Action<LockViewModel>? _lockSelectionHandler;
        [ObservableProperty] private List<LockViewModel>? _removedDraftLocks = [];
        [ObservableProperty] private List<LockViewModel>? _removedN501ClearingDevices = [];
        [ObservableProperty] private ObservableCollection<LockViewModel>? _removedOnlineLocks = [];
        [ObservableProperty] private List<LockViewModel>? _removedS50Locks = [];
        [ObservableProperty] private List<LockViewModel>? _removedUtilizationOnlineLocks = [];
        /// <summary>
        /// Initialized inline so the constructor can dereference it without a null check.
        /// </summary>
        [ObservableProperty] private DevicesRequiringAdditionalInfoViewModel? _devicesRequiringAdditionalInfoViewModel = new();

        public SelectStatePageViewModel()
        {
            // Formats with the count at construction time, which is 0 because of the empty
            // initializer. This code does not refresh the description later.
            Description = string.Format(ProgramLocksStrings.SelectActionPageDescription, SelectedLockingDevices.Count);
            PageTitle = SharedStrings.Action;
            DevicesRequiringAdditionalInfoViewModel.DeviceRemovalHandler = RemoveDeviceWithMissingInfo;
            DevicesRequiringAdditionalInfoViewModel.UndoRemovalHandler = UndoRemoveDevicesWithMissingInfo;
            // Hands over the same collection instance, so item changes made through either view
            // model are visible to both.
            DevicesRequiringAdditionalInfoViewModel.SelectedDevices = SelectedLockingDevices;
            UserGuide = UserInterfaceConstants.ProgramDevicesWizardUserGuide;
        }

        public bool ShowDevicesRequiringAdditionalInfo
        {
            get
            {
                // The additional-info section can appear only for UtilizeCredential. Every other
                // action returns false whatever the nested model's visibility is.
                if (SelectedAction == ProgrammingAction.UtilizeCredential)
                {
                    return DevicesRequiringAdditionalInfoViewModel.IsVisible;
                }

                return false;
            }
        }

        public string SelectedLockingDevicesCountText
        {
            get
            {
                string text;
                // For example, 0 devices gives NoDevices, 1 gives DeviceWithCount unformatted, and
                // 3 gives DevicesWithCount formatted with 3.
                switch (SelectedLockingDevices.Count)
                {
                    case 0:
                        text = DevicesStrings.NoDevices;
                        break;
                    case 1:
                        text = SharedStrings.DeviceWithCount;
                        break;
                    default:
                        text = string.Format(SharedStrings.DevicesWithCount, SelectedLockingDevices.Count);
                        break;
                }

                return text;
            }
        }

        /// <summary>
        /// Keeps devices that are selected and have the Utilize work type. Like the other filtered
        /// properties, it returns a new collection on each access and raises no change notification
        /// itself.
        /// </summary>
        public ObservableCollection<LockViewModel> LockingDevicesInDraftState
            => SelectedLockingDevices
                .Where(sa => sa.IsSelected)
                .Where(sa => sa.WorkType ==
                             WorkType.Utilize)
                .ToObservableCollection();

        /// <summary>
        /// The property pattern also rejects null items and needs an exact "N501" product code
        /// together with the Clear work type.
        /// </summary>
        public ObservableCollection<LockViewModel> N501ClearingTasksSelected
            => SelectedLockingDevices
                .Where(sa => sa.IsSelected)
                .Where(sa => sa is { ProductCode: "N501", WorkType: WorkType.Clear })
                .ToObservableCollection();

        public ObservableCollection<LockViewModel> OnlineModulesSelected
            => SelectedLockingDevices
                .Where(sa => sa.IsSelected)
                .Where(sa => sa.LockType == DeviceType.OnlineModule)
                .ToObservableCollection();

        /// <summary>
        /// The filters run in the opposite order to OnlineModulesSelected, but the result equals
        /// one combined condition: a selected online module with the Utilize work type.
        /// </summary>
        public ObservableCollection<LockViewModel> UtilizeOnlineModulesSelected
            => SelectedLockingDevices
                .Where(sa => sa is { LockType: DeviceType.OnlineModule, WorkType: WorkType.Utilize })
                .Where(sa => sa.IsSelected)
                .ToObservableCollection();

        public ObservableCollection<LockViewModel> S50LocksSelected
            => SelectedLockingDevices
                .Where(sa =>
                {
                    // Both S50 and S50StandAloneReader count as S50 devices, and any other type is
                    // excluded.
                    switch (sa.LockType)
                    {
                        case DeviceType.S50:
                        case DeviceType.S50StandAloneReader:
                            return true;
                        default:
                            return false;
                    }
                })
                .Where(sa => sa.IsSelected)
                .ToObservableCollection();

        public Action<LockViewModel>? LockSelectionHandler
        {
            get => _lockSelectionHandler;
            set
            {
                // Delegate equality compares target and method, so assigning an equivalent
                // delegate raises no PropertyChanged event.
                if (Equals(value, _lockSelectionHandler))
                {
                    return;
                }

                _lockSelectionHandler = value;
                OnPropertyChanged(nameof(LockSelectionHandler));
            }
        }
    }
}
