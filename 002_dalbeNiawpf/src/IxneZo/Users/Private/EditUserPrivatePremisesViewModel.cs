/*
 * View model for one wizard page that lists every private premise and shows how the user being
 * edited is linked to each one: which roles, which validity periods and which time zone.
 * Initialize must run after UserId is set. It loads the user, the device batches, the premise time
 * zones and the user's existing roles. It then builds one item view model per batch, adds shared
 * roles, marks the user's existing roles as selected, and sorts the list by name. A filtered
 * collection view narrows that list by search text and by an "only unassigned" switch. Role
 * selection messages keep roles with the same id in step across all items until the page is
 * disposed.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using JaldaTra.Application.Premises;
using JaldaTra.Application.Roles;
using JaldaTra.Application.Users;
using JaldaTra.Domain.Users.Validations;
using JaldaTra.Presentation;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Messages;
using dalbeNia.wpf.IxneZo.UserRoles;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;

namespace dalbeNia.wpf.IxneZo.Users.Private
{
    public partial class EditUserPrivatePremisesViewModel : IxneZoWizardPageBase, IDisposable
    {
        private readonly IDeviceRepository _privatePremiseQueries;
        private readonly IPremiseQueries _premiseQueries;
        private readonly IRoleRepository _roleQueries;
        private readonly IValidityPeriodValidator _validityPeriodValidator;
        private readonly IUserRepository _userQueries;
        private readonly ITimeZoneHelper _timeZoneHelper;
        private readonly IMessenger _messenger;
        private readonly IValidityPeriodHelper _validityPeriodHelper;
        private readonly ILocalizationService _localizationService;
        private readonly ITimeZoneProvider _timeZoneProvider;
        /// <summary>
        /// Both start as empty lists so that reads made before Initialize see an empty sequence
        /// rather than null.
        /// </summary>
        private ICollection<TimeZoneMapping> _timeZones = new List<TimeZoneMapping>();
        private IEnumerable<RoleWithValidityPeriod> _existingRoles = new List<RoleWithValidityPeriod>();

        [ObservableProperty]
        private GridLength _lastRowHeight;

        [ObservableProperty]
        private Guid? _userId;

        [ObservableProperty]
        private bool _use24HourClock;

        [ObservableProperty]
        private string _searchText = string.Empty;

        [ObservableProperty]
        private ObservableCollection<UserEditPrivatePremiseItemViewModel> _privatePremises = new();

        [ObservableProperty]
        private ICollectionView _privatePremisesCollectionView;

        [ObservableProperty]
        private bool _isShowOnlyUnassignedFilterSelected;

        [ObservableProperty] private string _description;

        [ObservableProperty] private string _searchHintText = CommonStrings.Search;

        private bool _disposed = false;


        public EditUserPrivatePremisesViewModel(
            IDeviceRepository privatePremiseQueries,
            IPremiseQueries premiseQueries,
            IRoleRepository roleQueries,
            IValidityPeriodValidator validityPeriodValidator,
            IUserRepository userQueries,
            ITimeZoneHelper timeZoneHelper,
            IMessenger messenger,
            IValidityPeriodHelper validityPeriodHelper,
            ILocalizationService localizationService,
            ITimeZoneProvider timeZoneProvider)
        {
            _privatePremiseQueries = privatePremiseQueries;
            _premiseQueries = premiseQueries;
            _roleQueries = roleQueries;
            _validityPeriodValidator = validityPeriodValidator;
            _timeZoneHelper = timeZoneHelper;
            _userQueries = userQueries;
            _messenger = messenger;
            _validityPeriodHelper = validityPeriodHelper;
            _localizationService = localizationService;
            _timeZoneProvider = timeZoneProvider;

            _messenger.Register<RoleSelectionChangedMessage>(this, OnRoleSelectionChanged);
            Use24HourClock = UserInterfaceConstants.Use24HourClock;
            PageTitle = JaldaTra.Shared.SharedStrings.PrivatePremises;
            _description = UsersStrings.PrivatePremisesDescription;
            // This view wraps the empty starting collection; Initialize replaces the collection
            // and must build a new view for it.
            _privatePremisesCollectionView = CollectionViewSource.GetDefaultView(PrivatePremises);
        }

        /// <summary>
        /// A role can appear under several premises, so every linked role with the message's id
        /// gets the new selection state, not just the first match.
        /// </summary>
        private void OnRoleSelectionChanged(object sender, RoleSelectionChangedMessage parameters)
        {
            var privatePremises = PrivatePremises.SelectMany(x => x.LinkedRoles);
            foreach (var selectedRole in privatePremises)
            {
                if (parameters.RoleId == selectedRole.Id)
                {
                    selectedRole.IsSelected = parameters.IsSelected;
                }
            }
        }

        public ICollection<TimeZoneMapping> TimeZones
        {
            get => _timeZones;
            set => _timeZones = value;
        }

        private IEnumerable<RoleWithValidityPeriod> ExistingRoles
        {
            get => _existingRoles;
            set => _existingRoles = value;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            // UserId must be set before this runs, because Nullable.Value throws
            // InvalidOperationException when it is null.
            var user = await _userQueries.GetUserById(UserId.Value);
            var privatePremises = await _privatePremiseQueries.GetAllDevices();
            var timeZone = await _timeZoneProvider.GetDefaultTimeZoneName();
            var premisesTimeZones = await _premiseQueries.GetPremiseTimeZonesAsync();

            TimeZones = premisesTimeZones.ToList();

            ExistingRoles = await _roleQueries.GetByUserId(UserId.Value);
            // The default name is kept only if it also appears among the premise time zones;
            // otherwise null is passed to each item.
            var defaultTimeZone = TimeZones.FirstOrDefault(x => x.Iana == timeZone)?.Iana;

            // Each batch becomes one item. Its validity periods come from ExistingRoles, so
            // ExistingRoles has to be loaded first.
            PrivatePremises = new ObservableCollection<UserEditPrivatePremiseItemViewModel>(privatePremises.Select(privatePremise =>
                new UserEditPrivatePremiseItemViewModel(
                    privatePremise.Options.AssignmentId,
                    user,
                    privatePremise.Options.DisplayName,
                    string.Empty,
                    privatePremise.Options.Role,
                    GetIsUserLinkedToPrivatePremise(privatePremise, (Guid)UserId),
                    privatePremise.HasIds,
                    IsEditMode,
                    GetLinkedRoles(privatePremise),
                    GetValidityPeriods(privatePremise),
                    TimeZones,
                    _validityPeriodValidator,
                    defaultTimeZone,
                    _timeZoneHelper,
                    _messenger,
                    _validityPeriodHelper,
                    _localizationService
                    )));

            foreach (var privatePremiseItemViewModel in PrivatePremises)
            {
                // The shared-role query is awaited right after it starts, so items are handled one
                // after another, not in parallel.
                var item = new
                {
                    ViewModel = privatePremiseItemViewModel,
                    GetSharedRolesByPremiseTask = _roleQueries.GetRolesForPremisesBySharedPremiseId(privatePremiseItemViewModel.Id)
                };

                var roles = await item.GetSharedRolesByPremiseTask;
                // This finds the same instance by reference, since item.ViewModel was taken from
                // this collection.
                var pp = PrivatePremises
                        .Single(p => p == item.ViewModel);
                pp.SetSharedRoles(roles.ToList());

                foreach (var o in ExistingRoles)
                {
                    // A stored role is marked only when the batch with this item's assignment id
                    // carries that same role. For example, a stored role R is marked on an item
                    // only if that item's batch has Options.Role R. The role is looked up in
                    // LinkedRoles as they stand after SetSharedRoles.
                    if (privatePremises.FirstOrDefault(a =>
                        a.Options.AssignmentId == item.ViewModel.Id && a.Options.Role.Id == o.Id) is not null)
                    {
                        var role = pp.LinkedRoles.SingleOrDefault(x => x.Id == o.Id);
                        if (role is not null)
                        {
                            role.IsSelected = true;
                            role.IsEnabled = true;
                            continue;
                        }
                    }
                }
            }

            // The sort uses the current culture and ignores case, so "alpha" sorts before "Beta".
            // Sorting creates a new collection, so the view has to be rebuilt below.
            PrivatePremises = new ObservableCollection<UserEditPrivatePremiseItemViewModel>(PrivatePremises.OrderBy(x => x.Name,
                StringComparer.Create(CultureInfo.CurrentCulture, true)));
            // The filter is set again because the old view, filter included, belongs to the
            // collection that was replaced.
            PrivatePremisesCollectionView = CollectionViewSource.GetDefaultView(PrivatePremises);
            PrivatePremisesCollectionView.Filter = PrivatePremisesFilter;
        }

        /// <summary>
        /// Each item in the batch becomes a selected role, and it can be changed only outside edit
        /// mode. Select runs lazily, so each time the result is enumerated it builds fresh
        /// RoleViewModel objects.
        /// </summary>
        private IEnumerable<RoleViewModel> GetLinkedRoles(ItemBatch privatePremise)
        {
            return privatePremise.Items.Select(x => new RoleViewModel
            {
                Id = x.GetUserId(),
                Name = x.GetUserName(),
                IsSelected = true,
                IsEnabled = !IsEditMode
            });
        }

        /// <summary>
        /// Returns a single blank period when there is no user or the user has no role matching the
        /// batch's role. Otherwise it returns one view model per stored period, using the stored id
        /// and the from/to times converted to the time zone.
        /// </summary>
        private List<ValidityPeriodViewModel> GetValidityPeriods(ItemBatch privatePremise)
        {
            var validityPeriod = new ValidityPeriodViewModel(
                1,
                _validityPeriodValidator,
                TimeZones,
                privatePremise.Options.Description,
                UserInterfaceConstants.Use24HourClock,
                false,
                false,
                _timeZoneHelper,
                _messenger,
                _localizationService
            );

            if (UserId is null)
            {
                return [validityPeriod];
            }

            // SingleOrDefault throws if ExistingRoles holds the same role id twice.
            var role = ExistingRoles
                .SingleOrDefault(x => x.Id == privatePremise.Options.Role.Id);

            if (role is null)
            {
                return [validityPeriod];
            }

            var existingRoles = new List<ValidityPeriodViewModel>();

            foreach (var period in role.ValidityPeriods)
            {
                existingRoles.Add(new ValidityPeriodViewModel(
                    period.Id,
                    1,
                    _validityPeriodValidator,
                    TimeZones,
                    privatePremise.Options.Description,
                    UserInterfaceConstants.Use24HourClock,
                    period.ValidFromConvertedToTimeZone,
                    period.ValidToConvertedToTimeZone,
                    role.ValidityPeriods.Count() > 1,
                    _timeZoneHelper,
                    _messenger,
                    _localizationService
                    ));
            }

            return existingRoles;
        }

        /// <summary>
        /// A user counts as linked when their id is in the batch's Ids.
        /// </summary>
        private static bool GetIsUserLinkedToPrivatePremise(ItemBatch privatePremise, Guid userId)
        {
            return privatePremise.Ids.Contains(userId);
        }


        [RelayCommand]
        private Task Search(string param)
        {
            // The text is stored before Refresh so that the filter sees the new value when it runs
            // again.
            SearchText = param;
            PrivatePremisesCollectionView.Refresh();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Empty or null search text matches everything. Otherwise it is a case-insensitive
        /// substring test, so "lab" matches "Main Lab".
        /// </summary>
        private bool IsIncludedInSearchText(string name)
        {
            if (string.IsNullOrEmpty(SearchText))
            {
                return true;
            }
            return name.IndexOf(SearchText, StringComparison.InvariantCultureIgnoreCase) >= 0;
        }

        /// <summary>
        /// Assigned items are hidden only while the switch is on; unassigned items always pass.
        /// </summary>
        private bool IsIncludedInUnassignedFilter(bool isUserAssigned)
        {
            if (IsShowOnlyUnassignedFilterSelected && isUserAssigned)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The ObservableProperty setter calls this hook when the value changes, so toggling the
        /// switch filters the list again right away.
        /// </summary>
        partial void OnIsShowOnlyUnassignedFilterSelectedChanged(bool value)
        {
            OnRefresh();
        }

        private void OnRefresh()
        {
            PrivatePremisesCollectionView.Refresh();
        }

        /// <summary>
        /// An entry that is not an item view model is always shown. An item is shown only when it
        /// passes both the search test and the unassigned test.
        /// </summary>
        private bool PrivatePremisesFilter(object item)
        {
            if (item is not UserEditPrivatePremiseItemViewModel pp || pp is null)
            {
                return true;
            }
            if (IsIncludedInSearchText(pp.Name))
            {
                return IsIncludedInUnassignedFilter(pp.IsUserAssigned);
            }
            return false;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The _disposed flag makes later calls do nothing. Unregistering stops the messenger from
        /// calling OnRoleSelectionChanged on a page that has been discarded.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }
            if (disposing)
            {
                _messenger?.Unregister<RoleSelectionChangedMessage>(this);
            }

            _disposed = true;
        }
    }
}
