/*
 * Backs the customer-system setup panel of the front page. It exposes generated observable
 * captions and flags for binding, and builds count-based link captions with singular or plural
 * wording. The constructor stores the injected services and reads the current user's rights once,
 * so the rights flags reflect the moment of construction. UpdateLocalization rebuilds every
 * caption from the current resource strings and the private count fields. Four generated commands
 * each send one message through the base class's Messenger, and other parts of the UI act on it.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Messages;
using JaldaTra.Application.OnlineDevices;
using JaldaTra.Application.Premises;
using JaldaTra.Shared;

namespace dalbeNia.wpf.IxneZo.FrontPage
{
    public partial class FrontPageCustomerSystemSetupViewModel : LocalizableObservableValidator
    {
        /// <summary>
        /// Injected services, assigned once in the constructor and never replaced afterwards
        /// because the fields are readonly.
        /// </summary>
        private readonly IPermissionChecker _authorizationProvider;
        private readonly IBlocklistQueries _blocklistQueries;
        private readonly ILockGroupService _lockGroupQueries;
        private readonly ILockRepository _lockQueries;
        private readonly INetworkModuleService _onlineDeviceQueries;
        private readonly IProgrammingKeyQuery _programmingKeyQueries;
        private readonly ILockQueryService _deviceQueries;
        private readonly IPremiseQueries _premiseQueries;
        /// <summary>
        /// Each [ObservableProperty] field gets a generated public property, such as
        /// AccessPointGroupsLastSavedText, that raises PropertyChanged when set. The code here
        /// assigns through those properties so that bindings refresh.
        /// </summary>
        [ObservableProperty] private string _accessPointGroupsLastSavedText;
        [ObservableProperty] private string _accessPointGroupsLinkText;
        [ObservableProperty] private string _locksLastSavedText;
        [ObservableProperty] private string _locksLinkText;
        [ObservableProperty] private string _onlineDeviceLinkText;
        [ObservableProperty] private bool _showOnlineDeviceLink;
        [ObservableProperty] private bool _isPremisesCreated;
        [ObservableProperty] private bool _areThereAnyPremises;
        [ObservableProperty] private bool _currentUserHaveAccessRightsToPrivatePremises;
        [ObservableProperty] private string _assignAdminRolesLastSavedText;
        [ObservableProperty] private string _assignAdminRolesLinkText;
        [ObservableProperty] private string _assignUserRolesLastSavedText;
        [ObservableProperty] private string _assignUserRolesLinkText;
        [ObservableProperty] private string _floorplansLastSavedText;
        [ObservableProperty] private string _floorplansLinkText;
        [ObservableProperty] private string _lastSavedCustomerSystemText;
        [ObservableProperty] private string _manageAdminRolesLastSavedText;
        [ObservableProperty] private string _manageAdminRolesLinkText;
        [ObservableProperty] private string _manageBlocklistGroupsLastSavedText;
        [ObservableProperty] private string _manageBlocklistGroupsLinkText;
        [ObservableProperty] private string _managePremisesButtonText;
        [ObservableProperty] private object _currentPremisesButton;
        [ObservableProperty] private string _managePremisesPropertiesLastSavedText;
        [ObservableProperty] private string _managePremisesPropertiesLinkText;
        [ObservableProperty] private string _managePrivatePremisesLastSavedText;
        [ObservableProperty] private string _managePrivatePremisesLinkText;
        [ObservableProperty] private string _premisesLastSavedText;
        [ObservableProperty] private string _premisesLinkText;
        [ObservableProperty] private string _programmingKeysLastSavedText;
        [ObservableProperty] private string _programmingKeysLinkText;
        [ObservableProperty] private string _userRolesLastSavedText;
        [ObservableProperty] private string _userRolesLinkText;
        [ObservableProperty] private string _devicesRequiringProgramming;
        [ObservableProperty] private bool _isDevicesRequiringProgramming;
        [ObservableProperty] private bool _hasUserManagePremisesRight;
        [ObservableProperty] private bool _hasUserManageRolesRight;
        [ObservableProperty] private bool _hasUserManageProgrammingKeysRight;
        [ObservableProperty] private bool _isThereAnyPremisesAndHasUserManagePremisesRight;
        [ObservableProperty] private bool _areThereAnyPremisesEnabled;
        /// <summary>
        /// Caption fields start with the resource values read at construction. UpdateLocalization
        /// assigns the same sources again, so any caption added here must also be added there, or
        /// it will keep its first value after a language change.
        /// </summary>
        [ObservableProperty] private string _headerText = FrontPageStrings.FrontPageCustomerSystemSetup_Header;
        [ObservableProperty] private string _editCustomerSystemButtonText = FrontPageStrings.FrontPageCustomerSystemSetup_EditCustomerSystemButton;
        [ObservableProperty] private string _manageAdministratorRolesText = dalbeNia.wpf.IxneZo.AdministratorRoles.AdministratorRolesStrings.ManageAdministratorRoles;
        [ObservableProperty] private string _assignAdminRolesText = JaldaTra.Shared.SharedStrings.AssignAdminRoles;
        [ObservableProperty] private string _manageProgrammingKeysText = dalbeNia.wpf.IxneZo.ProgrammingKeys.ProgrammingKeysStrings.ManageProgrammingKeys;
        [ObservableProperty] private string _addFloorPlanButtonText = FrontPageStrings.FrontPageCustomerSystemSetup_AddFloorplanButton;
        [ObservableProperty] private string _manageDevicesText = dalbeNia.wpf.IxneZo.Devices.DevicesStrings.ManageDevices;
        [ObservableProperty] private string _manageLockGroupsText = dalbeNia.wpf.IxneZo.Devices.LockGroups.LockGroupsStrings.ManageLockGroups;
        [ObservableProperty] private string _manageKeyBlockingGroupsText = dalbeNia.wpf.IxneZo.Common.UserRightStrings.ManageKeyBlockingGroups;
        [ObservableProperty] private string _programDevicesText = dalbeNia.wpf.IxneZo.Devices.DevicesStrings.ProgramDevices;
        [ObservableProperty] private string _manageUserRolesText = dalbeNia.wpf.IxneZo.UserRoles.UserRoleStrings.ManageUserRoles;
        [ObservableProperty] private string _managePrivatePremisesText = dalbeNia.wpf.IxneZo.Premises.PremiseStrings.ManagePrivatePremises;
        [ObservableProperty] private string _assignUserRolesText = JaldaTra.Shared.SharedStrings.AssignUserRoles;
        [ObservableProperty] private string _managePremisesPropertiesButtonText = FrontPageStrings.FrontPageCustomerSystemSetup_ManagePremisesPropertiesButton;
        [ObservableProperty] private string _setupReadyButtonText = FrontPageStrings.FrontPageCustomerSystemSetup_SetupReadyButton;
        [ObservableProperty] private string _setupReadyText = FrontPageStrings.FrontPageCustomerSystemSetup_SetupReadyText;

        /// <summary>
        /// Counts that drive the singular or plural choice in UpdateLocalization. The captions only
        /// reflect a new count once UpdateLocalization runs after it changes.
        /// </summary>
        private int _premisesCount;
        private int _programmingKeysCount;
        private int _lockCount;
        private int _onlineDeviceCount;
        private int _blocklistGroupsCount;
        private int _lockGroupsCount;
        private int _devicesRequiringProgrammingCount;

        /// <summary>
        /// The messenger and the localization service go to the base class, and the commands below
        /// reach the messenger through its Messenger property.
        /// </summary>
        public FrontPageCustomerSystemSetupViewModel(
            IPremiseQueries premiseQueries,
            ILockRepository lockQueries,
            ILockGroupService lockGroupQueries,
            INetworkModuleService onlineDeviceQueries,
            IProgrammingKeyQuery programmingKeyQueries,
            ILockQueryService deviceQueries,
            IPermissionChecker authorizationProvider,
            IBlocklistQueries blocklistQueries,
            IMessenger messenger,
            ILocalizationService localizationService)
            : base(messenger, localizationService)
        {
            _premiseQueries = premiseQueries;
            _lockQueries = lockQueries;
            _lockGroupQueries = lockGroupQueries;
            _onlineDeviceQueries = onlineDeviceQueries;
            _programmingKeyQueries = programmingKeyQueries;
            _deviceQueries = deviceQueries;
            _blocklistQueries = blocklistQueries;
            _authorizationProvider = authorizationProvider;
            // Runs after _authorizationProvider is assigned because the rights lookup dereferences
            // it. Moving this call above the assignments would make it throw a
            // NullReferenceException.
            InitializeUserRightFlags();
        }

        /// <summary>
        /// True only when premises exist and the user has access rights to private premises. For
        /// example, if IsPremisesCreated is false, the result is false whatever the rights flag
        /// says.
        /// </summary>
        public bool ShowPrivatePremisesButton
        {
            get
            {
                if (IsPremisesCreated)
                    return CurrentUserHaveAccessRightsToPrivatePremises;
                return false;
            }
        }

        public override void UpdateLocalization()
        {
            HeaderText = FrontPageStrings.FrontPageCustomerSystemSetup_Header;
            EditCustomerSystemButtonText = FrontPageStrings.FrontPageCustomerSystemSetup_EditCustomerSystemButton;
            ManageAdministratorRolesText = dalbeNia.wpf.IxneZo.AdministratorRoles.AdministratorRolesStrings.ManageAdministratorRoles;
            AssignAdminRolesText = JaldaTra.Shared.SharedStrings.AssignAdminRoles;
            ManageProgrammingKeysText = dalbeNia.wpf.IxneZo.ProgrammingKeys.ProgrammingKeysStrings.ManageProgrammingKeys;
            AddFloorPlanButtonText = FrontPageStrings.FrontPageCustomerSystemSetup_AddFloorplanButton;
            ManageDevicesText = dalbeNia.wpf.IxneZo.Devices.DevicesStrings.ManageDevices;
            ManageLockGroupsText = dalbeNia.wpf.IxneZo.Devices.LockGroups.LockGroupsStrings.ManageLockGroups;
            ManageKeyBlockingGroupsText = dalbeNia.wpf.IxneZo.Common.UserRightStrings.ManageKeyBlockingGroups;
            ProgramDevicesText = dalbeNia.wpf.IxneZo.Devices.DevicesStrings.ProgramDevices;
            ManageUserRolesText = dalbeNia.wpf.IxneZo.UserRoles.UserRoleStrings.ManageUserRoles;
            ManagePrivatePremisesText = dalbeNia.wpf.IxneZo.Premises.PremiseStrings.ManagePrivatePremises;
            AssignUserRolesText = JaldaTra.Shared.SharedStrings.AssignUserRoles;
            ManagePremisesPropertiesButtonText = FrontPageStrings.FrontPageCustomerSystemSetup_ManagePremisesPropertiesButton;
            SetupReadyButtonText = FrontPageStrings.FrontPageCustomerSystemSetup_SetupReadyButton;
            SetupReadyText = FrontPageStrings.FrontPageCustomerSystemSetup_SetupReadyText;

            // The premises button shows the manage caption once premises exist and the wizard's
            // start caption before that.
            ManagePremisesButtonText = IsPremisesCreated
                ? dalbeNia.wpf.IxneZo.Premises.PremiseStrings.Manage_premises
                : dalbeNia.wpf.IxneZo.Premises.PremiseStrings.CreatePremisesWizardsFirstPage_StartButton;

            // Only a count of exactly one picks the single-form format. Zero and every other count
            // use the plural one, so 0 and 3 both use PremisesWithCount.
            PremisesLinkText = _premisesCount != 1 ? string.Format(SharedStrings.PremisesWithCount, _premisesCount) : string.Format(SharedStrings.PremisesWithCountSingle, _premisesCount);
            // Every last-saved caption passes an empty string as the format's first argument and a
            // dash as its second.
            PremisesLastSavedText = string.Format(FrontPageStrings.FrontPage_LastSavedText, string.Empty, "-");

            // Programming keys, online devices and access-point groups follow the same != 1 rule
            // with their own singular and plural formats. Online devices get no last-saved
            // caption.
            ProgrammingKeysLinkText = _programmingKeysCount != 1
                ? string.Format(FrontPageStrings.FrontPageCustomerSystemSetup_ProgrammingKeysLinkTextPlural, _programmingKeysCount)
                : string.Format(FrontPageStrings.FrontPageCustomerSystemSetup_ProgrammingKeysLinkText, _programmingKeysCount);
            ProgrammingKeysLastSavedText = string.Format(FrontPageStrings.FrontPage_LastSavedText, string.Empty, "-");

            // Same rule for locks, but the singular format comes from FrontPageStrings while the
            // plural comes from SharedStrings.
            LocksLinkText = _lockCount != 1 ? string.Format(SharedStrings.LocksWithCount, _lockCount) : string.Format(FrontPageStrings.FrontPageCustomerSystemSetup_LockLinkText, _lockCount);
            LocksLastSavedText = string.Format(FrontPageStrings.FrontPage_LastSavedText, string.Empty, "-");

            OnlineDeviceLinkText = _onlineDeviceCount != 1
                ? string.Format(FrontPageStrings.FrontPageCustomerSystemSetup_OnlineDeviceLinkTextPlural, _onlineDeviceCount)
                : string.Format(FrontPageStrings.FrontPageCustomerSystemSetup_OnlineDeviceLinkText, _onlineDeviceCount);

            // Here only counts above one pick the plural format, so 0 and 1 both use the singular
            // one. The other counts test != 1 instead.
            ManageBlocklistGroupsLinkText = _blocklistGroupsCount > 1
                ? string.Format(FrontPageStrings.FrontPageCustomerSystemSetup_BlocklistGrousLinkTextPlural, _blocklistGroupsCount)
                : string.Format(FrontPageStrings.FrontPageCustomerSystemSetup_BlocklistGrousLinkText, _blocklistGroupsCount);
            ManageBlocklistGroupsLastSavedText = string.Format(FrontPageStrings.FrontPage_LastSavedText, string.Empty, "-");

            AccessPointGroupsLinkText = _lockGroupsCount != 1
                ? string.Format(FrontPageStrings.FrontPageCustomerSystemSetup_AccessPointGroupsLinkTextPlural, _lockGroupsCount)
                : string.Format(FrontPageStrings.FrontPageCustomerSystemSetup_AccessPointGroupsLinkText, _lockGroupsCount);
            AccessPointGroupsLastSavedText = string.Format(FrontPageStrings.FrontPage_LastSavedText, string.Empty, "-");

            // Zero gets its own no-devices message, 1 gets the singular format, and 2 or more get
            // the plural one. For example, a count of 4 gives DevicesRequiringProgrammingPlural
            // formatted with 4.
            if (_devicesRequiringProgrammingCount == 0)
                DevicesRequiringProgramming = FrontPageStrings.FrontPageCustomerSystemSetup_NoDevicesRequiringProgramming;
            else
                DevicesRequiringProgramming = _devicesRequiringProgrammingCount != 1
                    ? string.Format(FrontPageStrings.FrontPageCustomerSystemSetup_DevicesRequiringProgrammingPlural, _devicesRequiringProgrammingCount)
                    : string.Format(FrontPageStrings.FrontPageCustomerSystemSetup_DeviceRequiringProgramming, _devicesRequiringProgrammingCount);
        }

        public override void Dispose()
        {
            // The override consists of just this call, so the runtime will not run a finalizer for
            // this instance.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Exposed as AssignAdminRolesLinkCommand. It opens the users tab, the same target that the
        /// user-roles link below sends.
        /// </summary>
        [RelayCommand]
        private void AssignAdminRolesLink()
        {
            Messenger.Send(new OpenTabMessage(Constants.UsersTabId));
        }

        [RelayCommand]
        private void AssignUserRolesLink()
        {
            Messenger.Send(new OpenTabMessage(Constants.UsersTabId));
        }

        [RelayCommand]
        private void ProgramDevices()
        {
            // Sends a parameterless request to whatever recipient is registered for this message
            // type. With the toolkit messenger, a send with no registered recipient has no effect.
            Messenger.Send(new OpenPrepareAccessPointsManagerMessage());
        }

        private void InitializeUserRightFlags()
        {
            // Each right is looked up once by its string key. The flags do not follow later
            // permission changes unless this method runs again.
            HasUserManagePremisesRight = _authorizationProvider.HasRight("ManagePremises");
            HasUserManageRolesRight = _authorizationProvider.HasRight("ManageRoles");
            HasUserManageProgrammingKeysRight = _authorizationProvider.HasRight("ManageProgrammingKeys");
        }

        [RelayCommand]
        private void PremisesCreate()
        {
            // Exposed as PremisesCreateCommand. It sends the premises manager message with its
            // constructor flag set to true.
            Messenger.Send(new OpenPremisesManagerMessage(true));
        }
    }
}
