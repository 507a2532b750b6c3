/*
 * Backs a wizard page for editing a user's phone key, key fobs and K5 keys, using CommunityToolkit
 * source-generated observable properties for the page state. The constructor stores the query
 * services and resolves a shared key-sources view model. It also creates an empty phone-key
 * container and subscribes to role validity period messages. Refresh reloads common data for a set
 * of changed role ids and then updates roles only on the key containers that hold one of those
 * roles. IsPageUpdated and IsPhoneKeyCorrectlyConfigured report the page's change and validation
 * state to the wizard.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Data;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Common.ValidationAttributes;
using dalbeNia.wpf.IxneZo.Messages;
using dalbeNia.wpf.IxneZo.Users.Helpers;
using JaldaTra.Application.Keys;
using JaldaTra.Application.Premises;
using JaldaTra.Application.Roles;
using JaldaTra.Application.Users;
using JaldaTra.Shared;
using JaldaTra.Shared.Keys;
namespace dalbeNia.wpf.IxneZo.Users
{
    public partial class EditUserKeysViewModel : IxneZoWizardPageBase, IDisposable
    {
        private readonly IKeyQueryService _keyQueries;
        private readonly IDeviceRepository _privatePremiseQueries;
        private readonly IPremiseQueries _premisesQueries;
        private readonly IRoleRepository _roleQueries;
        private readonly IBlocklistQueries _blocklistsQueries;
        private readonly IMessenger _messenger;
        private readonly IRoleTagLoader _sharedRolesQueries;
        private readonly IKeySourceItemHelper _keySourceItemHelper;
        private readonly IUserRepository _userQueries;
        /// <summary>
        /// True only while Refresh runs; it is reset in a finally block, so an exception from any
        /// awaited step still clears it.
        /// </summary>
        private bool _isRefreshing;

        [ObservableProperty]
        private KeySourceItemContainerViewModel _phoneKeySourceItemContainerViewModel;

        [ObservableProperty]
        private int _keyFobCount;

        [ObservableProperty]
        private int _k5KeyCount;

        private readonly Dictionary<Guid, List<ValidityPeriod>> _overriddenValidityPeriods = new();
        private readonly Dictionary<Guid, List<Guid>> _privatePremiseLinkedRoles = new();
        private readonly Dictionary<Guid, Guid> _linkedRoleFirstPremisesRole = new();

        [ObservableProperty]
        private ObservableCollection<KeyFobItemContainerViewModel> _keyFobItemContainerViewModels = [];

        [ObservableProperty]
        private ObservableCollection<KeyFobItemContainerViewModel> _k5KeyItemContainerViewModels = [];
        [ObservableProperty]
        private Key? _phoneKey;

        [ObservableProperty]
        private ICollectionView? _keyFobControlsCollectionView;

        [ObservableProperty]
        private ICollectionView? _k5KeyControlsCollectionView;

        /// <summary>
        /// The generated IsPhoneKeySelected property is marked for change tracking;
        /// IsPhoneKeyCorrectlyConfigured checks it.
        /// </summary>
        [ObservableProperty]
        [TrackForChanges]
        private bool _isPhoneKeySelected;
        /// <summary>
        /// This attribute and the two below it all apply to _isKeyFobSelected, because the blank
        /// line does not end the attribute list. Setting IsKeyFobSelected also raises
        /// PropertyChanged for KeyFobCount.
        /// </summary>
        [TrackForChanges]

        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(KeyFobCount))]
        private bool _isKeyFobSelected;
        /// <summary>
        /// Attributes attach to _isK5KeySelected in the same way, so changing the selection also
        /// raises a change notification for K5KeyCount.
        /// </summary>
        [TrackForChanges]

        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(K5KeyCount))]
        private bool _isK5KeySelected;

        [ObservableProperty]
        private string _phoneKeySelectionLabel = SharedStrings.PhoneKey;

        [ObservableProperty]
        private string _email = string.Empty;

        [ObservableProperty]
        private string _keyFobCheckboxText = string.Empty;

        [ObservableProperty]
        private string _k5KeyCheckboxText = string.Empty;

        [ObservableProperty]
        private ICollection<RoleWithValidityPeriod> _roleInformationForCombinedShares = [];

        [ObservableProperty]
        private ICollection<RoleWithValidityPeriod> _originallyAssignedRoles = [];

        [ObservableProperty]
        private bool _arePhoneDetailsVisible;

        [ObservableProperty]
        private string _phoneDetailsExpandedText = string.Empty;

        [ObservableProperty]
        private string _accessPointsSummary = string.Empty;

        [ObservableProperty]
        private bool _isSourcesListVisible;

        [ObservableProperty]
        private ObservableCollection<RoleWithValidityPeriod> _selectedPhoneKeyRoles = [];

        [ObservableProperty]
        private ObservableCollection<RoleWithValidityPeriod> _allSelectedRoles = [];

        [ObservableProperty]
        private string _description = string.Empty;

        [ObservableProperty]
        private bool _isKeyFobSelectionEnabled = true;

        [ObservableProperty]
        private bool _isK5KeySelectionEnabled = true;

        [ObservableProperty]
        private int _accessPointsCount;

        [ObservableProperty]
        private string _unblockButtonText = SharedStrings.Unblock;

        public EditUserKeysViewModel(
            IRoleRepository roleQueries,
            IDeviceRepository privatePremiseQueries,
            IPremiseQueries premiseQueries,
            IKeyQueryService keyQueries,
            IViewModelLocator viewModelLocator,
            IBlocklistQueries blocklistsQueries,
            IRoleTagLoader sharedRolesQueries,
            IUserRepository userQueries,
            IMessenger messenger,
            IKeySourceItemHelper keySourceItemHelper)
        {
            // Each injected service is stored for the page's lifetime; none is checked for null
            // here.
            _roleQueries = roleQueries;
            _privatePremiseQueries = privatePremiseQueries;
            _keyQueries = keyQueries;
            _blocklistsQueries = blocklistsQueries;
            _sharedRolesQueries = sharedRolesQueries;
            _messenger = messenger;
            _userQueries = userQueries;
            _premisesQueries = premiseQueries;
            _keySourceItemHelper = keySourceItemHelper;
            PageTitle = SharedStrings.Keys;


            PhoneDetailsExpandedText = UsersStrings.ShowPhoneKeyDetails;
            // Resolved once and exposed only through the read-only KeySourcesControlViewModel
            // property, so bindings always see the same instance.
            _keySourcesControlViewModel = viewModelLocator.Resolve<KeySourcesControlViewModel>();

            KeyFobItemContainerViewModels = [];
            K5KeyItemContainerViewModels = [];
            KeyFobCount = 0;
            // The ?? "" fallback keeps the checkbox text non-null if the resource lookup returns
            // null.
            KeyFobCheckboxText = SharedStrings.KeyFob ?? "";
            K5KeyCount = 0;
            K5KeyCheckboxText = SharedStrings.K5Key ?? "";
            Description = UsersStrings.KeysAndRightsDescription;
            // The phone key starts with a placeholder container: Guid.Empty key id, unblocked and
            // programmed. It shares this page's messenger so it can publish through the same
            // channel.
            PhoneKeySourceItemContainerViewModel = new KeySourceItemContainerViewModel(Guid.Empty, BlockingState.Unblocked, KeyProgrammingState.Programmed, KeyType.PhoneKey, _messenger);
            // Registers this instance as the recipient, so OnRoleValidityPeriodChanged runs for
            // every RoleValidityPeriodChangedMessage sent on this messenger.
            _messenger.Register<RoleValidityPeriodChangedMessage>(this, OnRoleValidityPeriodChanged);
        }

        private readonly KeySourcesControlViewModel _keySourcesControlViewModel;
        public KeySourcesControlViewModel KeySourcesControlViewModel
        {
            get => _keySourcesControlViewModel;
        }

        public Guid? UserId
        {
            get => _userId;
            set
            {
                // Nullable.Equals counts two nulls as equal, so setting null over null or the same
                // Guid again raises no PropertyChanged.
                if (Nullable.Equals(value, _userId)) return;
                _userId = value;
                OnPropertyChanged(nameof(UserId));
            }
        }

        private Guid? _userId;

        public override bool IsPageUpdated()
        {
            // The page counts as updated if any key fob or K5 container is in the Updated state;
            // otherwise the base class decides. Any stops at the first match.
            return KeyFobItemContainerViewModels.Any(vm => vm.PageState == IxneZoControlPageState.Updated) ||
                K5KeyItemContainerViewModels.Any(vm => vm.PageState == IxneZoControlPageState.Updated) ||
                base.IsPageUpdated();
        }
        /// <summary>
        /// True when the key has a block or unblock request pending, or has roles being added or
        /// removed. It is also true when the key is inactive and its programming or reprogramming
        /// is requested or under way.
        /// </summary>
        private static bool ShouldIgnoreAddRemoveRoles(KeyFobItemContainerViewModel keyFobItemContainerViewModel)
        {
            return keyFobItemContainerViewModel.KeySourceItemContainerViewModel.BlockingState is BlockingState.BlockingRequested or BlockingState.UnblockingRequested ||
                   keyFobItemContainerViewModel.KeySourceItemContainerViewModel.ProgrammingState is KeyProgrammingState.AddRolesInProgress or KeyProgrammingState.RemoveRolesInProgress ||
                   (keyFobItemContainerViewModel != null &&
                    !keyFobItemContainerViewModel.IsKeyActive &&
                    keyFobItemContainerViewModel.KeySourceItemContainerViewModel != null &&
                    keyFobItemContainerViewModel.KeySourceItemContainerViewModel.ProgrammingState is KeyProgrammingState.ProgrammingRequested or KeyProgrammingState.ProgrammingStarted or KeyProgrammingState.ReprogrammingRequested or KeyProgrammingState.ReprogrammingInProgress);
        }

        /// <summary>
        /// Swaps the first selected item whose RoleId matches for newItem at the same index, so the
        /// list order is kept. A null container or no matching item leaves everything unchanged.
        /// </summary>
        private static void UpdateKeySourceContainer(KeySourceItemContainerViewModel container, Guid roleId, KeySourceItem newItem)
        {
            if (container is null)
            {
                return;
            }

            var existingItem = container.SelectedKeyItems.FirstOrDefault(x => x.RoleId == roleId);
            if (existingItem is null)
            {
                return;
            }

            var index = container.SelectedKeyItems.IndexOf(existingItem);
            container.SelectedKeyItems[index] = newItem;
        }

        /// <summary>
        /// Only containers holding at least one changed role are updated. Example: with roleIds
        /// {A}, a fob holding roles A and B gets one UpdateKeyFobRoles call, while a fob holding
        /// only B is left alone.
        /// </summary>
        public async Task Refresh(HashSet<Guid> roleIds)
        {
            _isRefreshing = true;
            try
            {
                // Common data is loaded first, before any container is checked, so the per-key
                // updates below run after it.
                await InitializeCommonData(roleIds);
                // Phone key roles are considered only when a phone key is set; the placeholder
                // container alone does not trigger an update.
                if (PhoneKey != null)
                {
                    var affectedRolePhoneKeys = PhoneKeySourceItemContainerViewModel.SelectedKeyItems
                        .Where(x => roleIds.Contains(x.RoleId))
                        .Select(x => x.RoleId)
                        .ToHashSet();

                    if (affectedRolePhoneKeys.Count != 0)
                    {
                        await UpdatePhoneKeyRoles(PhoneKeySourceItemContainerViewModel);
                    }
                }

                foreach (var container in KeyFobItemContainerViewModels)
                {
                    // Key fobs scheduled for deletion are skipped even if they hold a changed
                    // role.
                    if (IsKeyScheduledForDeletion(container.KeySourceItemContainerViewModel.KeyId))
                    {
                        continue;
                    }
                    var affectedRoleIds = container.KeySourceItemContainerViewModel.SelectedKeyItems
                        .Where(x => roleIds.Contains(x.RoleId))
                        .Select(x => x.RoleId)
                        .ToHashSet();

                    if (affectedRoleIds.Count != 0)
                    {
                        await UpdateKeyFobRoles(container);
                    }
                }

                // K5 keys follow the same role-matching rule as fobs, but this loop has no
                // deletion check.
                foreach (var container in K5KeyItemContainerViewModels)
                {
                    var affectedRoleIds = container.KeySourceItemContainerViewModel.SelectedKeyItems
                        .Where(x => roleIds.Contains(x.RoleId))
                        .Select(x => x.RoleId)
                        .ToHashSet();

                    if (affectedRoleIds.Count != 0)
                    {
                        await UpdateK5KeyRoles(container);
                    }
                }
            }
            finally
            {
                _isRefreshing = false;
            }
        }

        /// <summary>
        /// Fails only when the phone key is selected but has no roles, for example
        /// IsPhoneKeySelected true with an empty SelectedPhoneKeyRoles. Every other case succeeds
        /// with an empty message.
        /// </summary>
        public LogicValidationResult IsPhoneKeyCorrectlyConfigured()
                => IsPhoneKeySelected && !SelectedPhoneKeyRoles.Any()
                    ? new LogicValidationResult(false, UsersStrings.SelectAtLeastOneSourceForPhoneKey)
                    : new LogicValidationResult(true, string.Empty);
    }
}
