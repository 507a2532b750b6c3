/*
 * View model for a collapsible navigation side bar. The constructor queries the permission checker
 * once to set flags for which entries are shown, and builds three commands. The navigation command
 * passes a Guid parameter on to the NavigationButtonClicked event, and the hide and show commands
 * flip IsSideBarExpanded. Label and tooltip strings are read from resource classes at construction
 * and read again whenever UpdateLocalization is called.
 */
using System;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Keys;
using dalbeNia.wpf.IxneZo.ProgrammingKeys;
using dalbeNia.wpf.IxneZo.FrontPage;
using JaldaTra.Shared;
using JaldaTra.Shared.Users;
using JaldaTra.Presentation;

namespace dalbeNia.wpf.IxneZo.NavigationBar;

public partial class NavigationBarViewModel : LocalizableObservableValidator
{
	/// <summary>
	/// Receives the Guid that the view passes as the navigation command parameter, unchanged.
	/// </summary>
	public delegate void NavigationButtonClickedEventHandler(Guid id);

	/// <summary>
	/// The rights flags are set only in the constructor, so a permission change after construction
	/// is not reflected until a new instance is created.
	/// </summary>
	[ObservableProperty]
	private bool _hasManagePremisesRight;
	[ObservableProperty]
	private bool _hasManageUsersRight;
	[ObservableProperty]
	private bool _hasManageRolesRight;
	[ObservableProperty]
	private bool _hasManageProgrammingKeysRight;
	[ObservableProperty]
	private bool _hasManageAuditTrailsRolesRight;
	[ObservableProperty]
	private bool _hasManageBlocklistGroupViewsRight;

	private readonly ICommand _hideNavigationBarCommand;
	private readonly ICommand _navigationButtonCommand;
	private readonly ICommand _showNavigationBarCommand;

	/// <summary>
	/// Starts expanded. IsSideBarExpanded is written by hand rather than generated, so this backing
	/// field is read and written directly.
	/// </summary>
	private bool _isSideBarExpanded = true;

	/// <summary>
	/// These initial values must name the same resources that UpdateLocalization assigns, or the
	/// label would change its source after the first language switch.
	/// </summary>
	[ObservableProperty]
	private string _frontPageText = FrontPageStrings.FrontPage_Name;
	[ObservableProperty]
	private string _premisesText = SharedStrings.Premises;
	[ObservableProperty]
	private string _lockingDevicesText = CommonStrings.LockingDevices;
	[ObservableProperty]
	private string _lockGroupsText = SharedStrings.LockGroups;
	[ObservableProperty]
	private string _usersText = SharedStrings.Users;
	[ObservableProperty]
	private string _userRolesText = SharedStrings.UserRoles;
	[ObservableProperty]
	private string _administratorRolesText = SharedStrings.AdministratorRoles;
	[ObservableProperty]
	private string _blockedKeysText = KeysStrings.BlockedKeys;
	[ObservableProperty]
	private string _programmingKeysText = ProgrammingKeysStrings.ProgrammingKeys;
	[ObservableProperty]
	private string _auditTrailsText = SharedStrings.AuditTrails;
	[ObservableProperty]
	private string _hideMenuTooltip = NavigationBarStrings.NavigationBar_HideMenu_Tooltip;
	[ObservableProperty]
	private string _showMenuTooltip = NavigationBarStrings.NavigationBar_ShowMenu_Tooltip;
	[ObservableProperty]
	private string _searchHintText = CommonStrings.Search;

	public NavigationBarViewModel(IPermissionChecker authorizationProvider, IMessenger messenger, ILocalizationService localizationService) : base(messenger, localizationService)
	{
		// Commands
		_navigationButtonCommand = new RelayCommand<Guid>(NavigationButton_Click);
		// Both commands can always execute. Running Hide while the bar is already collapsed raises
		// no notification, because the setter skips equal values.
		_hideNavigationBarCommand = new RelayCommand(() => IsSideBarExpanded = false);
		_showNavigationBarCommand = new RelayCommand(() => IsSideBarExpanded = true);

		// Initialize properties
		HasManagePremisesRight = authorizationProvider.HasRight("ManagePremises");
		HasManageUsersRight = authorizationProvider.HasRight("ManageUsers");
		HasManageRolesRight = authorizationProvider.HasRight("ManageRoles");
		HasManageProgrammingKeysRight = authorizationProvider.HasRight("ManageProgrammingKeys");
		// These two flags use HasAnyRole with a UserRights set, so one matching role is enough.
		// The flags above each check a single named right.
		HasManageBlocklistGroupViewsRight = authorizationProvider.HasAnyRole(UserRights.BlocklistGroupViews);
		HasManageAuditTrailsRolesRight = authorizationProvider.HasAnyRole(UserRights.AuditTrailsRoles);
	}

	public event NavigationButtonClickedEventHandler? NavigationButtonClicked;

	public ICommand HideNavigationBarCommand => _hideNavigationBarCommand;

	public bool IsSideBarExpanded
	{
		get
		{
			return _isSideBarExpanded;
		}
		set
		{
			// Skipping equal values keeps bindings from redrawing needlessly. For example, setting
			// true while the bar is expanded leaves both state and listeners untouched.
			if (value != _isSideBarExpanded)
			{
				_isSideBarExpanded = value;
				OnPropertyChanged(nameof(IsSideBarExpanded));
			}
		}
	}

	public ICommand NavigationButtonCommand => _navigationButtonCommand;
	public ICommand ShowNavigationBarCommand => _showNavigationBarCommand;

	/// <summary>
	/// Reassigns every label from its resource class. The generated setters notify only for values
	/// that actually changed. A new label needs both a field initializer and a line here.
	/// </summary>
	public override void UpdateLocalization()
	{
		FrontPageText = FrontPageStrings.FrontPage_Name;
		PremisesText = SharedStrings.Premises;
		LockingDevicesText = CommonStrings.LockingDevices;
		LockGroupsText = SharedStrings.LockGroups;
		UsersText = SharedStrings.Users;
		UserRolesText = SharedStrings.UserRoles;
		AdministratorRolesText = SharedStrings.AdministratorRoles;
		BlockedKeysText = KeysStrings.BlockedKeys;
		ProgrammingKeysText = ProgrammingKeysStrings.ProgrammingKeys;
		AuditTrailsText = SharedStrings.AuditTrails;
		HideMenuTooltip = NavigationBarStrings.NavigationBar_HideMenu_Tooltip;
		ShowMenuTooltip = NavigationBarStrings.NavigationBar_ShowMenu_Tooltip;
		SearchHintText = CommonStrings.Search;
	}

	private void NavigationButton_Click(Guid id)
	{
		// With no subscribers the event is null and the click is silently dropped.
		NavigationButtonClicked?.Invoke(id);
	}
}
