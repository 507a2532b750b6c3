using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.Mappers;
using dalbeNia.wpf.IxneZo.Messages;
using dalbeNia.wpf.IxneZo.Premises.PrivatePremises;
using dalbeNia.wpf.IxneZo.UserRoles;
using JaldaTra.Application.Roles;
using JaldaTra.Application.Users;
using JaldaTra.Domain.Users.Validations;
using JaldaTra.Shared;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;

namespace dalbeNia.wpf.IxneZo.Users.Private
{
  /// <summary>
  /// Represents a single item for premise assignment within the User wizard view model.
  /// </summary>
  public partial class UserEditPrivatePremiseItemViewModel : ObservableValidatorBase, ICloneable, IEquatable<UserEditPrivatePremiseItemViewModel>
  {
    private readonly IValidityPeriodValidator _validityPeriodValidator;
    private readonly User _user;
    private readonly ITimeZoneHelper _timeZoneHelper;
    private readonly IMessenger _messenger;
    private readonly IValidityPeriodHelper _validityPeriodHelper;

    private readonly ILocalizationService _localizationService;

    [ObservableProperty]
    private string _selectedTimeZone;
    [ObservableProperty]
    private ICollection<TimeZoneMapping> _timeZones = new List<TimeZoneMapping>();
    [ObservableProperty]
    private ICollection<string> _ianaTimeZones = new List<string>();

    [ObservableProperty]
    private ObservableCollection<RoleViewModel> _linkedRoles = new ObservableCollection<RoleViewModel>();

    [ObservableProperty]
    private RoleWithDetails _privateRole;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(LocksText))]
    private int _lockCount;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(LocksExpanderButtonText))]
    private bool _areLocksDetailsExpanded;

    /// <summary>
    /// Expanding or collapsing details changes the button text, the banner and the add-button
    /// placement, so those are notified too.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsValidityChangesExplanationVisible))]
    [NotifyPropertyChangedFor(nameof(ExpanderButtonText))]
    [NotifyPropertyChangedFor(nameof(ShowValidityPeriodAddButtonAsLastItem))]
    [NotifyPropertyChangedFor(nameof(IsLinkedRolesInfoShownInEditUserMode))]
    private bool _areDetailsExpanded;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(UserExpanderButtonText))]
    private bool _areUsersDetailsExpanded;

    [ObservableProperty]
    private bool _isInitialized;

    /// <summary>
    /// Selection feeds the banner, the add-button placement and both linked-roles info flags.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsValidityChangesExplanationVisible))]
    [NotifyPropertyChangedFor(nameof(ShowValidityPeriodAddButtonAsLastItem))]
    [NotifyPropertyChangedFor(nameof(IsLinkedRolesInfoShownInEditUserMode))]
    [NotifyPropertyChangedFor(nameof(IsLinkedRolesInfoShownInAddUserMode))]
    private bool _isSelected;

    [ObservableProperty]
    private bool _isValidityPeriodsVisible;

    [ObservableProperty]
    private bool _isRolesEditable;

    [ObservableProperty]
    private bool _isEditMode;

    [ObservableProperty]
    private string _description;

    [ObservableProperty]
    private string _name;

    [ObservableProperty]
    private bool _isUserAssigned;

    [ObservableProperty]
    private Guid _id;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsValidityChangesExplanationVisible))]
    private bool _isValidityPeriodsModified;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsValidityChangesExplanationVisible))]
    private bool _isValidityChangesExplanationDiscarded;

    /// <summary>
    /// Starts true, so the linked-roles banner is allowed until something turns it off.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsValidityChangesExplanationVisible))]
    private bool _showBannerForLinkedRoles = true;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ToggleTimeZonesText))]
    private bool _areTimeZonesVisible;

    /// <summary>
    /// Backed by hand because its setter does more than raise a change.
    /// </summary>
    private ObservableCollection<ValidityPeriodViewModel> _validityPeriods = new ObservableCollection<ValidityPeriodViewModel>();

    [ObservableProperty]
    private bool _shouldShowTimeZoneComboBox;

    [ObservableProperty]
    private bool _isValidityPeriodControlContainerVisible;

    [ObservableProperty]
    private string _unassignedText = ManagePrivatePremisesStrings.Unassigned;

    private Guid _changedValidityPeriodId;

    private readonly ICollectionView _validityPeriodsCollectionView;

    /// <summary>
    /// The shared roles by user
    /// </summary>
    private readonly List<RoleShare> _sharedRolesByUser = new List<RoleShare>();

    [ObservableProperty]
    private bool _notifySharedRoleValidity;

    [ObservableProperty]
    private string _notificationTextSharedRoleValidityChanged;

    /// <summary>
    /// Feeds ShowValidityPeriodAddButtonAsLastItem, which depends on it together with IsSelected.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ShowValidityPeriodAddButtonAsLastItem))]
    private bool _areThereMoreThanOneValidityPeriod;

    [ObservableProperty]
    private bool _isExpanderButtonVisible;

    /// <summary>
    /// Initializes a new instance of the <see cref="UserEditPrivatePremiseItemViewModel"/> class.
    /// </summary>
    /// <param name="id">The unique Id of the user-premise relation</param>
    /// <param name="user">The user.</param>
    /// <param name="name">The name.</param>
    /// <param name="description">The description.</param>
    /// <param name="privateRole">The private role.</param>
    /// <param name="isSelected">if set to <c>true</c> [is selected].</param>
    /// <param name="isUserAssigned">if set to <c>true</c> [is user assigned].</param>
    /// <param name="isEditMode">if set to <c>true</c> [is edit mode].</param>
    /// <param name="validityPeriodValidator">The validity period validator</param>
    /// <param name="linkedRoles">The linked roles</param>
    /// <param name="timeZones">The time zones</param>
    /// <param name="validityPeriods">The validity periods</param>
    /// <param name="defaultTimeZone">The default time zone</param>
    /// <param name="timeZoneHelper">The time zone helper</param>
    /// <param name="messenger">The messenger</param>
    /// <param name="validityPeriodHelper">The validity period helper</param>
    /// <param name="localizationService">The localization service</param>
    public UserEditPrivatePremiseItemViewModel(
      Guid id,
      User user,
      string name,
      string description,
      RoleWithDetails privateRole,
      bool isSelected,
      bool isUserAssigned,
      bool isEditMode,
      IEnumerable<RoleViewModel> linkedRoles,
      IEnumerable<ValidityPeriodViewModel> validityPeriods,
      ICollection<TimeZoneMapping> timeZones,
      IValidityPeriodValidator validityPeriodValidator,
      string defaultTimeZone,
      ITimeZoneHelper timeZoneHelper,
      IMessenger messenger,
      IValidityPeriodHelper validityPeriodHelper,
      ILocalizationService localizationService)
    {
      _localizationService = localizationService;
      _validityPeriodHelper = validityPeriodHelper;
      _messenger = messenger;
      _timeZoneHelper = timeZoneHelper;
      _id = id;
      _user = user;
      _description = description;
      _isUserAssigned = isUserAssigned;
      _isEditMode = isEditMode;
      // Roles can be edited only when the item is not in edit mode.
      IsRolesEditable = !isEditMode;
      _name = name;
      _privateRole = privateRole;
      IsSelected = isSelected;
      // Details start expanded exactly when the premise starts selected.
      AreDetailsExpanded = isSelected;
      _validityPeriodValidator = validityPeriodValidator;
      LinkedRoles = linkedRoles.ToObservableCollection();
      ValidityPeriods = validityPeriods.ToObservableCollection();
      // Sorts periods by start so they show in time order. A period with no start date sorts
      // first. With a date but no time, the date value is used as is. With both, the date's time
      // part is dropped and the time's TimeOfDay is added, so 5 March plus 08:30 gives 5 March
      // 08:30.
      var oredByCollection = ValidityPeriods.OrderBy(vp =>
      {
        if (vp.ValidFromDate is null)
        {
          return DateTime.MinValue;
        }
        else if (vp.ValidFromTime is null)
        {
          return vp.ValidFromDate.Value;
        }
        else
        {
          return vp.ValidFromDate.Value.Date + vp.ValidFromTime.Value.TimeOfDay;
        }
      });

      // Replaces the unsorted collection through the setter, which also refreshes
      // AreThereMoreThanOneValidityPeriod. The collection view, the CollectionChanged handler and
      // the per-period event handlers below are set up after this, so they all work on the sorted
      // instance.
      ValidityPeriods = new ObservableCollection<ValidityPeriodViewModel>(oredByCollection);

      // Worked out once here from the linked roles given at construction.
      IsExpanderButtonVisible = LinkedRoles.Any();

      // The default view is taken from the final, sorted collection instance.
      _validityPeriodsCollectionView = (CollectionView)CollectionViewSource.GetDefaultView(ValidityPeriods);

      ValidityPeriodsCollectionView.Refresh();

      ValidityPeriods.CollectionChanged += ValidityPeriods_CollectionChanged;

      // This instance is the recipient, so banner visibility messages reach this item.
      _messenger.Register<PrivatePremisesBannerVisibilityMessage>(this, OnBannerVisibilityChanged);

      // Use the timezones sent to this class, or the defaultTimezone passed to this class.
      TimeZones = timeZones.ToObservableCollection();

      // With several zones, defaultTimeZone is picked only if its Id is among them; otherwise
      // the current selection stays. With exactly one zone, its Id is picked. With none, the
      // selection stays unchanged.
      if (timeZones.Count > 1)
      {
        SelectedTimeZone = timeZones.Select(o => o.Iana).Contains(defaultTimeZone) ? defaultTimeZone : SelectedTimeZone;
      }
      else
      {
        SelectedTimeZone = timeZones.Count == 1 ? timeZones.First().Iana : SelectedTimeZone;
      }

      // Subscribe to events
      foreach (var validityPeriod in ValidityPeriods)
      {
        validityPeriod.ValidationComplete += (sender, propertyName) =>
        {
          CheckValidityPeriodConflicts(sender as ValidityPeriodViewModel, propertyName);
        };

        validityPeriod.ValidityChanging += OnValidityPeriodChanged;
      }

      NotifyValidityPeriodChanged();
    }

    #region Computed properties

    /// <summary>
    /// Gets or sets the validity periods.
    /// </summary>
    public ObservableCollection<ValidityPeriodViewModel> ValidityPeriods
    {
      get
      {
        return _validityPeriods;
      }
      set
      {
        // ObservableCollection does not override Equals, so only assigning the same instance is a
        // no-op.
        if (Equals(value, _validityPeriods))
        {
          return;
        }

        _validityPeriods = value;
        OnPropertyChanged(nameof(ValidityPeriods));
        // The hand-written setter raises the dependent notifications itself, because no generated
        // property does it for this field.
        AreThereMoreThanOneValidityPeriod = ValidityPeriods.Count > 1;
        OnPropertyChanged(nameof(ExpanderButtonText));
        OnPropertyChanged(nameof(IsValidityChangesExplanationVisible));
      }
    }

    /// <summary>
    /// Gets a value indicating whether [show validity period add button as last item].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [show validity period add button as last item]; otherwise, <c>false</c>.
    /// </value>
    public bool ShowValidityPeriodAddButtonAsLastItem
    {
      get
      {
        // The add button moves below the list only when the premise is selected and has two or
        // more periods; otherwise it is shown inline.
        return AreThereMoreThanOneValidityPeriod && IsSelected ? true : false;
      }
    }

    /// <summary>
    /// Gets a value indicating whether [show validity period add button inline].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [show validity period add button inline]; otherwise, <c>false</c>.
    /// </value>
    public bool ShowValidityPeriodAddButtonInline => !ShowValidityPeriodAddButtonAsLastItem;

    /// <summary>
    /// The customer system time zones count as string.
    /// </summary>
    public string CustomerSystemTimeZonesCountAsString => string.Format(UsersStrings.CustomerSystemHasTimeZones, TimeZones.Count);

    /// <summary>
    /// Gets the toggle time zones text.
    /// </summary>
    /// <value>
    /// The toggle time zones text.
    /// </value>
    public string ToggleTimeZonesText
    {
      get
      {
        return AreTimeZonesVisible ? CommonStrings.Hide : CommonStrings.Show;
      }
    }

    /// <summary>
    /// Gets a value indicating whether there are multiple time zones.
    /// </summary>
    public bool IsMultipleTimeZones => TimeZones.Count > 1;

    /// <summary>
    /// Gets a value indicating whether the explanation of the validity changes is visible.
    /// </summary>
    public bool IsValidityChangesExplanationVisible
    {
      get
      {
        // The explanation banner needs all of these: the periods were modified, the premise is
        // selected, the explanation was not discarded, at least one linked role exists, and the
        // item is in edit mode. ShowBannerForLinkedRoles then decides.
        if (!IsValidityPeriodsModified || !IsSelected || IsValidityChangesExplanationDiscarded)
          return false;
        if (!LinkedRoles.Any() || !IsEditMode)
          return false;

        return ShowBannerForLinkedRoles;
      }
    }

    public string LocksExpanderButtonText => AreLocksDetailsExpanded ? CommonStrings.Hide : CommonStrings.Show;

    /// <summary>
    /// Gets the locks text.
    /// </summary>
    /// <value>
    /// The locks text.
    /// </value>
    public string LocksText => string.Format(SharedStrings.LocksWithCount, LockCount);
    #endregion
  }
}
