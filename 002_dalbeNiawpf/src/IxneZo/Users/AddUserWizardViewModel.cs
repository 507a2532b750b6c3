/*
 * View model for the add-user wizard. The two commands each resolve a route through the locator,
 * initialize it, number its pages and mark the first page as selected. It also tracks whether the
 * programming-key driver is missing: the flag is set from the driver helper at construction and
 * cleared when a detection message arrives. Dispose removes that message registration.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Users.Private;
using JaldaTra.Presentation;
using JaldaTra.Shared.Messages;

namespace dalbeNia.wpf.IxneZo.Users;

public partial class AddUserWizardViewModel : IxneZoWizardViewModelBase, IDisposable
{
	private readonly IViewModelLocator _viewModelLocator;
	private readonly IMessenger _messenger;
	private readonly IDriverHelper _driverHelper;

	[ObservableProperty]
	private bool _isProgrammingKeyDriverMissing;

	public RelayCommand StartAddUserRouteCommand
	{
		get
		{
			field ??= new RelayCommand(StartAddUserRoute);

			return field;
		}
	}

	public RelayCommand StartAddPrivatePremiseUserRouteCommand
	{
		get
		{
			field ??= new RelayCommand(StartAddPrivatePremiseUserRoute);

			return field;
		}
	}

	public AddUserWizardViewModel(IViewModelLocator viewModelLocator, IMessenger messenger, IDriverHelper driverHelper)
	{
		_viewModelLocator = viewModelLocator;
		_messenger = messenger;
		_driverHelper = driverHelper;
		StartAddPrivatePremiseUserRouteCommand = new RelayCommand(StartAddPrivatePremiseUserRoute);
		StartAddUserRouteCommand = new RelayCommand(StartAddUserRoute);
		// The flag is the inverse of the helper's check, so true means the driver is not
		// installed.
		IsProgrammingKeyDriverMissing = !_driverHelper.IsMiniLinkProgrammingKeyDriverInstalled();
		// The registration stays active until Dispose unregisters it.
		_messenger.Register<AddUserWizardViewModel, ProgrammingKeyDriversDetectedMessage>(this, (_, _) => OnProgrammingKeyDriversDetected());
		UserGuide = UserInterfaceConstants.UserAddWizardUserGuide;
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	protected virtual void Dispose(bool disposing)
	{
		if (disposing)
		{
			// Removes this recipient's handler for the detection message, so a discarded wizard no
			// longer reacts to driver detection.
			_messenger.Unregister<ProgrammingKeyDriversDetectedMessage>(this);
		}
	}

	private void StartAddPrivatePremiseUserRoute()
	{
		SelectedRoute = _viewModelLocator.Resolve<AddPrivatePremiseUserRoute>();
		SelectedRoute.InitializeRoute();

		// Page numbers are one-based: with three pages, list positions 0, 1 and 2 get PageIndex 1,
		// 2 and 3.
		for (int i = 0; i < SelectedRoute.Pages.Count; i++)
		{
			SelectedRoute.Pages[i].PageIndex = i + 1;
			SelectedRoute.Pages[i].IsPageNumbersInitialized = true;
		}

		// The route must have at least one page after InitializeRoute, or this index throws.
		SelectedRoute.Pages[0].IconState = Controls.Wizard.WizardPageIconState.SelectedIcon;
	}

	private void StartAddUserRoute()
	{
		//We don't inject the route because we want to create a new instance of it every time we open it.
		SelectedRoute = _viewModelLocator.Resolve<AddUserRoute>();
		SelectedRoute.InitializeRoute();

		for (int i = 0; i < SelectedRoute.Pages.Count; i++)
		{
			SelectedRoute.Pages[i].PageIndex = i + 1;
			SelectedRoute.Pages[i].IsPageNumbersInitialized = true;
		}

		SelectedRoute.Pages[0].IconState = Controls.Wizard.WizardPageIconState.SelectedIcon;
	}

	private void OnProgrammingKeyDriversDetected()
	{
		// Pairing is called before the flag is cleared, so the warning stays visible until pairing
		// has been requested.
		_driverHelper.PairMiniLinkProgrammingKeyDriver();
		IsProgrammingKeyDriverMissing = false;
	}

	[RelayCommand]
	private void ShowProgrammingKeyDriverInstructions()
	{
		WebHelper.OpenUrl(UserInterfaceConstants.ProgrammingKeyDriverInstallation);
	}
}
