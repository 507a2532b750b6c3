/*
 * Holds the state behind one role entry in the user-role editor: role identity, time zones, user
 * names, locks and a list of validity periods with a WPF collection view over it. The constructor
 * sets the shared or administrator flag from the view mode. Initialize then fills the state while
 * the page state is Initializing, which keeps period-change messages from going out, and ends by
 * adding a blank period. Each added period is wired so that its validation runs the
 * validity-period helper's conflict checks and publishes a RoleValidityPeriodChangedMessage
 * listing the active periods in UTC. Selection changes show or hide the details and publish a
 * RoleSelectionChangedMessage unless SetSelectedWithoutMessage suppresses it. Equality and hashing
 * use Id alone.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.Mappers;
using dalbeNia.wpf.IxneZo.Common.ValidationAttributes;
using dalbeNia.wpf.IxneZo.Messages;
using dalbeNia.wpf.IxneZo.UserRoles;
using dalbeNia.wpf.IxneZo.Users;
using JaldaTra.Application.Roles;
using JaldaTra.Domain.Users.Validations;
using JaldaTra.Presentation;
using JaldaTra.Shared;

#pragma warning disable CA1416

namespace dalbeNia.wpf.IxneZo.Users;

public partial class UserRoleControlViewModel : ObservableValidatorBase, ICloneable, IEquatable<UserRoleControlViewModel>
{
    private readonly IValidityPeriodValidator _validityPeriodValidator;
    private readonly bool _isAdministratorRole;
    private readonly ITimeZoneHelper _timeZoneHelper;
    private readonly IMessenger _messenger;
    private readonly IValidityPeriodHelper _validityPeriodHelper;
    private readonly ILocalizationService _localizationService;
    private readonly Guid _id;
    private readonly string _description;
    private readonly string _sharedByUser;
    /// <summary>
    /// Is true only while SetSelectedWithoutMessage runs, so OnIsSelectedChanged can skip sending
    /// the selection message.
    /// </summary>
    private bool _suppressSelectionMessages;
    [ObservableProperty]
    private ICollection<TimeZoneMapping> _timeZones = [];
    [ObservableProperty]
    private bool _shouldShowTimeZoneComboBox;
    [ObservableProperty]
    private ICollection<string> _ianaTimeZones = [];
    [ObservableProperty]
    private bool _isValidityPeriodControlContainerVisible;
    [ObservableProperty]
    [CustomRequired(nameof(CommonStrings.Validation_Required))]
    private string _selectedTimeZone;
    [ObservableProperty]
    private ObservableCollection<ValidityPeriodViewModel> _validityPeriods = [];
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(LocksText))]
    [NotifyPropertyChangedFor(nameof(AreLocksDetailsVisible))]
    private List<string> _locks = [];
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(LocksExpanderButtonText))]
    private bool _areLocksDetailsExpanded;
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ExpanderButtonText))]
    [NotifyPropertyChangedFor(nameof(ShowValidityPeriodAddButtonAsLastItem))]
    private bool _areDetailsExpanded;
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(UserExpanderButtonText))]
    private bool _areUsersDetailsExpanded;
    [ObservableProperty]
    private ObservableCollection<string> _usersNames = [];
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(UsersText))]
    private int _userCount;
    [ObservableProperty]
    [TrackForChanges]
    private bool _isSelected;
    /// <summary>
    /// The view is bound to the collection instance it was built from, which is why Clone builds a
    /// new view together with its new collection.
    /// </summary>
    [ObservableProperty]
    private ICollectionView _validityPeriodsCollectionView;
    [ObservableProperty]
    private string _totalUsersText = string.Empty;
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ToggleTimeZonesText))]
    private bool _areTimeZonesVisible;
    [ObservableProperty]
    private bool _isSharedRole;
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(AutomationId))]
    private string _name = string.Empty;
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ShowValidityPeriodAddButtonAsLastItem))]
    private bool _areThereMoreThanOneValidityPeriod;

    /// <summary>
    /// The sharedByUser argument defaults to an empty string, so SharedBy is empty for roles that
    /// are not shared.
    /// </summary>
    public UserRoleControlViewModel(Guid id, string name, string description,
        IValidityPeriodValidator validityPeriodValidator,
        RoleViewMode viewMode, List<TimeZoneMapping> timeZones, List<string> userNames,
        List<ValidityPeriodViewModel> validityPeriods, int userCount, int visibleUserCount, List<string> locks,
        string defaultTimeZone, ITimeZoneHelper timeZoneHelper, IMessenger messenger, IValidityPeriodHelper validityPeriodHelper,
        ILocalizationService localizationService, string sharedByUser = "")
    {
        _validityPeriodValidator = validityPeriodValidator;
        _timeZoneHelper = timeZoneHelper;
        _messenger = messenger;
        _validityPeriodHelper = validityPeriodHelper;
        _localizationService = localizationService;
        _id = id;
        _description = description;
        _sharedByUser = sharedByUser;
        // Any view mode other than Shared or AdministratorRole leaves both flags false.
        switch (viewMode)
        {
            case RoleViewMode.Shared:
                _isSharedRole = true;
                break;
            case RoleViewMode.AdministratorRole:
                _isAdministratorRole = true;
                break;
        }

        // The view has to exist before Initialize runs, because AddValidityPeriodInternal calls
        // Refresh on it.
        _validityPeriodsCollectionView = CollectionViewSource.GetDefaultView(ValidityPeriods);

        Initialize(name, timeZones, userNames, validityPeriods, userCount, visibleUserCount, locks, defaultTimeZone);
    }

    public string AutomationId
    {
        get
        {
            return Name;
        }
    }

    public bool IsMultipleTimeZones { get { return TimeZones.Count > 1; } }

    public string CustomerSystemTimeZonesCountAsString
    {
        get
        {
            return string.Format(UsersStrings.CustomerSystemHasTimeZones, TimeZones.Count);
        }
    }

    public string ToggleTimeZonesText => AreTimeZonesVisible ? CommonStrings.Hide : CommonStrings.Show;

    public Guid Id => _id;

    /// <summary>
    /// A non-administrator role always shows lock details; an administrator role shows them only
    /// when it has at least one lock.
    /// </summary>
    public bool AreLocksDetailsVisible => !_isAdministratorRole || Locks.Count > 0;
    public string Description => _description;
    public string SharedBy => _sharedByUser;

    public string LocksText => string.Format(SharedStrings.LocksWithCount, Locks.Count);

    public string UsersText =>
        IsSharedRole
            ? string.Format(UsersStrings.ThisUserOnly)
            : string.Format(UsersStrings.EditUserRoles_UserCountHeader, UserCount);

    public string AssignedToUsersText =>
        IsSharedRole
            ? string.Format(UsersStrings.ThisUserExclusively)
            : string.Format(UsersStrings.EditUserRoles_UserCountHeader, UserCount);

    public string ExpanderButtonText => AreDetailsExpanded
        ? SharedStrings.HideDetails
        : SharedStrings.ShowDetails;

    public string UserExpanderButtonText => AreUsersDetailsExpanded
        ? CommonStrings.Hide
        : CommonStrings.Show;

    public string LocksExpanderButtonText => AreLocksDetailsExpanded
        ? CommonStrings.Hide
        : CommonStrings.Show;

    /// <summary>
    /// The add button is shown inline or as the last item, never both, and never for a shared role.
    /// For example, when a role is expanded and has two active periods, the button is the last
    /// item; when the same role is collapsed, the button is inline.
    /// </summary>
    public bool ShowValidityPeriodAddButtonInline => !ShowValidityPeriodAddButtonAsLastItem && !IsSharedRole;
    public bool IsTimeZoneSelectionEnabled => !IsSharedRole;

    public bool ShowValidityPeriodAddButtonAsLastItem => AreDetailsExpanded && AreThereMoreThanOneValidityPeriod && !IsSharedRole;

    /// <summary>
    /// Change notification for this property comes from the ErrorsChanged handlers added in
    /// Initialize and in AddValidityPeriodInternal.
    /// </summary>
    public bool HasAnyErrors => HasErrors || HasValidityPeriodErrors();

    #region Overrides

    /// <summary>
    /// Hashes on Id only, which matches Equals.
    /// </summary>
    public override int GetHashCode() => Id.GetHashCode();

    public override bool Equals(object obj) => obj is not null
                                               && (ReferenceEquals(this, obj) || obj is UserRoleControlViewModel other && Equals(other));

    #endregion

    /// <summary>
    /// Copies the dates and times of the given period into a new removable period that takes the
    /// next automation id, the role's current time zone and the role's time-zone visibility. It
    /// then runs the conflict checks as if the start date had changed and publishes the updated
    /// periods.
    /// </summary>
    public void CopyAsNewValidityPeriod(ValidityPeriodViewModel period)
    {
        var newPeriod = new ValidityPeriodViewModel(GetNextAutomationIdForValidityPeriod(),
            _validityPeriodValidator, TimeZones, SelectedTimeZone, UserInterfaceConstants.Use24HourClock,
            AreTimeZonesVisible, canBeRemoved: true,
            _timeZoneHelper, _messenger, _localizationService)
        {
            ValidFromDate = period.ValidFromDate,
            ValidFromTime = period.ValidFromTime,
            ValidToDate = period.ValidToDate,
            ValidToTime = period.ValidToTime
        };

        AddValidityPeriodInternal(newPeriod);

        CheckValidityPeriodConflicts(newPeriod, nameof(ValidityPeriodViewModel.ValidFromDate));
        NotifyValidityPeriodChanged();
    }

    public void AddValidityPeriod(ValidityPeriodViewModel period)
    {
        AddValidityPeriodInternal(period);
        NotifyValidityPeriodChanged();
    }

    /// <summary>
    /// Only empties the collection; this method does not refresh the view, recount active periods
    /// or publish a message.
    /// </summary>
    public void ClearValidityPeriods()
    {
        ValidityPeriods.Clear();
    }

    /// <summary>
    /// Attached by the roles page once a role's stored periods are restored. Going from one period
    /// to two flags every period as one of several, and back to one clears the flag.
    /// </summary>
    public void OnValidityPeriodCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        // Only the one-to-two and two-to-one transitions rewrite the flags, and they count all
        // periods, ended ones included. Adding a third period leaves the flags untouched because
        // they are already true.
        switch (e.Action)
        {
            case NotifyCollectionChangedAction.Add when e.NewItems is { Count: > 0 } && ValidityPeriods.Count == 2:
            case NotifyCollectionChangedAction.Remove when e.OldItems is { Count: > 0 } && ValidityPeriods.Count == 1:
                foreach (var period in ValidityPeriods)
                {
                    period.HasMultiplePeriods = ValidityPeriods.Count > 1;
                }
                break;
        }

        // Recomputed on every collection event, and it counts only periods that have not ended.
        AreThereMoreThanOneValidityPeriod = ValidityPeriods.Count(o => !o.IsEnded) > 1;
    }

    public IEnumerable<ValidityPeriodViewModel> GetValidityPeriods()
    {
        // Returns a snapshot, so later changes to ValidityPeriods do not affect what the caller
        // enumerates.
        return ValidityPeriods.ToList();
    }

    public bool HasValidityPeriodErrors()
    {
        return ValidityPeriods.Any(vp => vp.HasErrors);
    }

    [RelayCommand]
    public void EndValidityPeriod(ValidityPeriodViewModel periodToEnd)
    {
        // The ended period's errors are cleared so it no longer adds to HasValidityPeriodErrors.
        periodToEnd.IsEnded = true;
        periodToEnd.ClearAllErrors();

        // A period that was never stored is removed outright; a stored period stays in the list
        // marked as ended, so it is still there for the caller.
        if (periodToEnd.IsNew)
        {
            ValidityPeriods.Remove(periodToEnd);
        }

        AreThereMoreThanOneValidityPeriod = ValidityPeriods.Count(period => !period.IsEnded) > 1;

        ValidityPeriodsCollectionView.Refresh();

        // Validate all active validity periods to find issues
        var activePeriods = ValidityPeriods.Where(period => !period.IsEnded);
        foreach (var v in activePeriods)
        {
            // ToList takes a snapshot of the failing properties, because ClearAllErrors below
            // changes the period's error set during the loop.
            var errors = v.GetPropertiesWithError().ToList();
            foreach (var x in errors)
            {
                // Each failing property is validated again and checked for conflicts, so errors
                // that only the ended period caused are dropped.
                v.ClearAllErrors();
                v.Validate(x);
                CheckValidityPeriodConflicts(v, x);
            }
        }

        NotifyValidityPeriodChanged();
    }

    public void SetSelectedWithoutMessage(bool isSelected)
    {
        // The finally block resets the flag even if a handler for the property change throws.
        _suppressSelectionMessages = true;
        try
        {
            IsSelected = isSelected;
        }
        finally
        {
            _suppressSelectionMessages = false;
        }
    }

    public object Clone()
    {
        // MemberwiseClone copies references, so the mutable collections below are replaced to give
        // the clone lists of its own.
        var clone = (UserRoleControlViewModel)MemberwiseClone();

        clone.ValidityPeriods = new ObservableCollection<ValidityPeriodViewModel>();
        clone.ValidityPeriodsCollectionView = CollectionViewSource.GetDefaultView(clone.ValidityPeriods);
        foreach (var period in ValidityPeriods)
        {
            // Each period is rebuilt through its constructor. Because these periods are added
            // directly and not through AddValidityPeriodInternal, they get no ValidationComplete
            // or ErrorsChanged handlers.
            clone.ValidityPeriods.Add(new ValidityPeriodViewModel(period.Id, period.AutomationId,
                _validityPeriodValidator, period.TimeZones, period.SelectedTimeZoneId,
                UserInterfaceConstants.Use24HourClock, period.ValidFromDate, period.ValidToDate,
                ValidityPeriods.Count > 1, _timeZoneHelper, _messenger, _localizationService, false));
        }

        clone.UsersNames = new ObservableCollection<string>();
        foreach (var userName in UsersNames)
        {
            clone.UsersNames.Add(userName);
        }

        // Assigning TimeZones runs OnTimeZonesChanged on the clone, which rebuilds IanaTimeZones;
        // the next block then replaces that with a copy of the original's list.
        clone.TimeZones = new List<TimeZoneMapping>();
        foreach (var timeZone in TimeZones)
        {
            clone.TimeZones.Add(timeZone);
        }

        clone.IanaTimeZones = new List<string>();
        foreach (var ianaTimeZone in IanaTimeZones)
        {
            clone.IanaTimeZones.Add(ianaTimeZone);
        }

        clone.Locks = new List<string>();
        foreach (var lockName in Locks)
        {
            clone.Locks.Add(lockName);
        }

        return clone;
    }

    /// <summary>
    /// Compares by Id only, so a clone is equal to the role it was cloned from even after its
    /// periods change.
    /// </summary>
    public bool Equals(UserRoleControlViewModel other)
    {
        if (other is null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        return Id.Equals(other.Id);
    }

    private void Initialize(string name, List<TimeZoneMapping> timeZones, List<string> userNames,
        List<ValidityPeriodViewModel> validityPeriods, int userCount, int visibleUserCount, List<string> locks,
        string defaultTimeZone)
    {
        // While the state is Initializing, NotifyValidityPeriodChanged returns early, so the
        // property sets and period additions below publish nothing.
        PageState = IxneZoControlPageState.Initializing;
        Locks = locks;
        TimeZones = timeZones.ToObservableCollection();

        var count = timeZones.Count;
        var timeZoneAsString = SelectedTimeZone;
        // One zone selects that zone's IANA id. Several zones select defaultTimeZone only if it is
        // among them; otherwise, as with zero zones, the current value is kept. For example, zones
        // A and B with default B give B, and the same zones with default C leave the value
        // unchanged.
        switch (count)
        {
            case 1:
                timeZoneAsString = timeZones[0].Iana;
                break;

            case > 1:
                if (timeZones.Select(o => o.Iana).Contains(defaultTimeZone))
                {
                    timeZoneAsString = defaultTimeZone;
                }
                break;

            default:
                timeZoneAsString = SelectedTimeZone;
                break;
        }

        // This raises OnSelectedTimeZoneChanged, but no periods have been added yet, so no
        // period's zone changes here.
        SelectedTimeZone = timeZoneAsString;
        Name = name;
        UsersNames = userNames.ToObservableCollection();

        // Periods are sorted by start, using date plus time when both are set and the date alone
        // otherwise. A period with no start date gets DateTime.MinValue and sorts first.
        foreach (var validityPeriod in validityPeriods.OrderBy(vp =>
                     vp.ValidFromDate is not null && vp.ValidFromTime is not null
                         ? vp.ValidFromDate.Value.Date + vp.ValidFromTime.Value.TimeOfDay
                         : vp.ValidFromDate ?? DateTime.MinValue))
        {
            AddValidityPeriodInternal(validityPeriod);
        }

        // For example, 12 users with 10 visible produce "2 " followed by the other-users text; a
        // difference of zero or less leaves TotalUsersText empty.
        var difference = userCount - visibleUserCount;
        if (difference > 0)
        {
            TotalUsersText = $"{difference} {UsersStrings.OtherUsers}";
        }

        UserCount = userCount;

        // The trailing blank period uses automation id 0, cannot be removed and starts with time
        // zones hidden. It also gives GetNextAutomationIdForValidityPeriod at least one period to
        // take a maximum from.
        AddValidityPeriodInternal(new ValidityPeriodViewModel(0, _validityPeriodValidator, timeZones,
            SelectedTimeZone,
            UserInterfaceConstants.Use24HourClock,
            areTimeZonesVisible: false, canBeRemoved: false,
            _timeZoneHelper, _messenger, _localizationService));

        // Subscribed once per instance, so the role's own validation errors also refresh
        // HasAnyErrors.
        ErrorsChanged += (_, _) => OnPropertyChanged(nameof(HasAnyErrors));

        // From this point on, period changes publish RoleValidityPeriodChangedMessage.
        PageState = IxneZoControlPageState.Existing;
    }

    private void AddValidityPeriodInternal(ValidityPeriodViewModel period)
    {
        // A validation result from any period runs the conflict checks over the whole list and
        // publishes the updated periods.
        period.ValidationComplete += (sender, propertyName) =>
        {
            CheckValidityPeriodConflicts(sender as ValidityPeriodViewModel, propertyName);
            NotifyValidityPeriodChanged();
        };

        period.ErrorsChanged += (_, _) => OnPropertyChanged(nameof(HasAnyErrors));

        ValidityPeriods.Add(period);
        ValidityPeriodsCollectionView.Refresh();
        // Counts only periods that have not ended; a change to this value runs
        // OnAreThereMoreThanOneValidityPeriodChanged.
        AreThereMoreThanOneValidityPeriod = ValidityPeriods.Count(o => !o.IsEnded) > 1;
    }

    private void NotifyValidityPeriodChanged()
    {
        if (PageState == IxneZoControlPageState.Initializing)
        {
            return;
        }

        // Ended periods are left out. Each start and end is converted to UTC with the period's own
        // zone, and a null zone becomes an empty string in the message.
        var activePeriods = ValidityPeriods
            .Where(vp => !vp.IsEnded)
            .Select(vp => new JaldaTra.Application.Roles.ValidityPeriod(
                    vp.Id,
                    global::TimeZoneHelper.ConvertToUtc(vp.ConstructValidFromDateTime(), vp.SelectedTimeZoneId),
                    global::TimeZoneHelper.ConvertToUtc(vp.ConstructValidToDateTime(), vp.SelectedTimeZoneId), vp.SelectedTimeZoneId ?? string.Empty
                )
            )
            .ToList();

        _messenger.Send(new RoleValidityPeriodChangedMessage(
            Id,
            activePeriods
        ));
    }

    /// <summary>
    /// Publishes for this role's own Id, whatever roleId is passed.
    /// </summary>
    [RelayCommand]
    private void ValidityPeriodChanged(Guid roleId)
    {
        NotifyValidityPeriodChanged();
    }

    private void CheckValidityPeriodConflicts(ValidityPeriodViewModel sender, string? propertyName)
    {
        // Checks end dates and overlaps across all periods first, then checks the conflicts tied
        // to the property that changed.
        _validityPeriodHelper.CheckValidityPeriodsEndDatesAndOverlapping(sender, ValidityPeriods);
        _validityPeriodHelper.CheckValidityPeriodConflicts(sender, propertyName, ValidityPeriods);
    }

    [RelayCommand]
    private void ShowOrHideTimeZones()
    {
        // The new visibility is applied to every period, including ended ones.
        AreTimeZonesVisible = !AreTimeZonesVisible;

        foreach (var period in ValidityPeriods)
        {
            period.AreTimeZonesVisible = AreTimeZonesVisible;
        }
    }

    [RelayCommand]
    private void ExpandCollapseUsers() => AreUsersDetailsExpanded = !AreUsersDetailsExpanded;
    [RelayCommand]
    private void ExpandCollapseLocks() => AreLocksDetailsExpanded = !AreLocksDetailsExpanded;
    [RelayCommand]
    private void ExpandCollapse() => AreDetailsExpanded = !AreDetailsExpanded;

    [RelayCommand]
    private void AddValidityPeriod()
    {
        var newPeriod = new ValidityPeriodViewModel(GetNextAutomationIdForValidityPeriod(),
            _validityPeriodValidator, TimeZones, SelectedTimeZone,
            UserInterfaceConstants.Use24HourClock, AreTimeZonesVisible, canBeRemoved: true,
            _timeZoneHelper, _messenger, _localizationService);

        AddValidityPeriodInternal(newPeriod);
        CheckValidityPeriodConflicts(newPeriod, nameof(ValidityPeriodViewModel.ValidFromDate));
        NotifyValidityPeriodChanged();
    }

    private int GetNextAutomationIdForValidityPeriod()
    {
        // Max throws InvalidOperationException on an empty list, so at least one period must
        // exist. For example, automation ids 0, 3 and 4 give 5.
        var nextId = ValidityPeriods.Max(v => v.AutomationId) + 1;

        return nextId;
    }

    partial void OnTimeZonesChanged(ICollection<TimeZoneMapping> value)
    {
        // The combo box appears only when the role is selected and has more than one zone.
        ShouldShowTimeZoneComboBox = value.Count > 1 && IsSelected;
        IanaTimeZones = value.Select(o => o.Iana).ToObservableCollection();
    }

    partial void OnSelectedTimeZoneChanged(string value)
    {
        // Every period, including ended ones, takes the new zone before the change is published.
        foreach (var period in ValidityPeriods)
        {
            period.SelectedTimeZoneId = value;
        }

        NotifyValidityPeriodChanged();
    }

    partial void OnIsSelectedChanged(bool value)
    {
        ShouldShowTimeZoneComboBox = value && TimeZones.Count > 1;
        IsValidityPeriodControlContainerVisible = value;
        // Selecting a role expands its details and deselecting it collapses them.
        AreDetailsExpanded = value;

        if (!_suppressSelectionMessages)
        {
            _messenger.Send(new RoleSelectionChangedMessage(Id, value, _isAdministratorRole));
        }
    }

    partial void OnAreThereMoreThanOneValidityPeriodChanged(bool oldValue, bool newValue)
    {
        // Reacts only to real transitions of the active-period count. For example, with two
        // periods where one ends, true changes to false and every period's HasMultiplePeriods is
        // cleared.
        if (!oldValue && newValue)
        {
            foreach (var period in ValidityPeriods)
            {
                period.HasMultiplePeriods = true;
            }
        }
        else if (oldValue && !newValue)
        {
            foreach (var period in ValidityPeriods)
            {
                period.HasMultiplePeriods = false;
            }
        }
    }
}
#pragma warning restore CA1416
