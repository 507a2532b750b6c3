/*
 * View model for the customer system step of login. It holds the bound list of customer systems,
 * the visibility flags and the localized button and label texts.
 * SelectPreviouslySelectedCustomerSystem marks the item remembered for the environment of the
 * first listed system. The select command then authenticates into the chosen system and records it
 * in the selection state and the remember-me store. It then either sends a login-finished message
 * or, for a user without an admin role, returns to the login screen. Cancel reauthenticates with
 * the current password, and a successful ID deletion clears remember-me data before returning to
 * login.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common.Dialogs;
using dalbeNia.wpf.IxneZo.Common.Dialogs.DeleteSydetoIdDialog;
using dalbeNia.wpf.IxneZo.Login.Common;
using MaterialDesignThemes.Wpf;
using JaldaTra.Application.CustomerSystem;
using JaldaTra.Domain.Identity;
using JaldaTra.Presentation;
using JaldaTra.Shared;
using JaldaTra.Shared.Users;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace dalbeNia.wpf.IxneZo.Login.CustomerSystemSelection;

public partial class CustomerSystemSelectionViewModel : LoginObservableValidatorBase
{
    private readonly IPermissionChecker _authorizationProvider;
    private readonly IViewModelLocator _viewModelLocator;
    private readonly IMessenger _messenger;
    /// <summary>
    /// The remember-me store is read to preselect a system and written with the environment and
    /// system pair on each successful selection.
    /// </summary>
    private readonly IRememberMeStore _rememberMeService;
    /// <summary>
    /// Receives the id of the chosen system once authentication into it has completed.
    /// </summary>
    private readonly ISelectionState _customerSystemCache;

    public CustomerSystemSelectionViewModel(ICognitoAuthService authenticationProvider,
                                            IMessageService messageService,
                                            IPermissionChecker authorizationProvider,
                                            IViewModelLocator viewModelLocator,
                                            ISharedLoginDataService sharedLoginDataService,
                                            IMessenger messenger,
                                            ISnackbarMessageQueue snackbarMessageQueue,
                                            IDispatcherHelper dispatcherHelper,
                                            ILocalizationService localizationService,
                                            IRememberMeStore rememberMeService,
                                            ISelectionState customerSystemCache)
        : base(authenticationProvider,
               messageService,
               sharedLoginDataService,
               snackbarMessageQueue,
               dispatcherHelper,
               localizationService)
    {
        _authorizationProvider = authorizationProvider;
        this._messenger = messenger;
        _viewModelLocator = viewModelLocator;
        _rememberMeService = rememberMeService;
        _customerSystemCache = customerSystemCache;
    }

    /// <summary>
    /// The select command acts on the first item whose IsSelected is true, and preselection reads
    /// the environment from the first item only.
    /// </summary>
    [ObservableProperty]
    private ObservableCollection<CustomerSystemItem> _customerSystems = [];

    [ObservableProperty]
    private bool _isCustomerSystemSelectionVisible;

    [ObservableProperty]
    private bool _isSelectCustomerSystemButtonVisible;

    [ObservableProperty]
    private bool _isCancelButtonVisible;

    [ObservableProperty]
    private bool _isDeleteSydeToIdButtonButtonVisible;

    [ObservableProperty]
    private bool _isOtherOptionsButtonVisible;

    [ObservableProperty]
    private string _selectACustomerSystemToLogIntoText = LoginStrings.SelectACustomerSystemToLogInto;

    [ObservableProperty]
    private string _noCustomerSystemsAvailableText = LoginStrings.NoCustomerSystemsAvailable;

    [ObservableProperty]
    private string _selectButtonText = SharedStrings.Select;

    [ObservableProperty]
    private string _otherOptionsButtonText = LoginStrings.OtherOptions;

    [ObservableProperty]
    private string _deleteSydetoIdText = LoginStrings.DeleteSydetoId;

    [ObservableProperty]
    private string _cancelLoginText = LoginStrings.CancelLogin;

    /// <summary>
    /// Each text property is reassigned from the string resources, so the generated change
    /// notifications refresh the bound texts after a language switch. Then the base class updates
    /// its own texts.
    /// </summary>
    public override void UpdateLocalization()
    {
        SelectACustomerSystemToLogIntoText = LoginStrings.SelectACustomerSystemToLogInto;
        NoCustomerSystemsAvailableText = LoginStrings.NoCustomerSystemsAvailable;
        SelectButtonText = SharedStrings.Select;
        OtherOptionsButtonText = LoginStrings.OtherOptions;
        DeleteSydetoIdText = LoginStrings.DeleteSydetoId;
        CancelLoginText = LoginStrings.CancelLogin;

        base.UpdateLocalization();
    }

    // This is needed in case we authenticate after have been logged in once. Since then we
    // would like to get to the same customer system screen as the last time but since we have
    // opted out of selecting a customer system automatically we are forced to click select customer system
    // again. Otherwise we will be stuck in the authentication flow never getting real tokens
    public void SelectPreviouslySelectedCustomerSystem()
    {
        var environment = default(CognitoEnvironment);

        // With an empty list there is nothing to mark, so the remember-me store is not read at
        // all.
        if (CustomerSystems.Count is 0)
        {
            return;
        }
        else
        {
            // Only the first item's environment is looked up. For example, if item 0 belongs to
            // environment A, the id remembered for A is searched for among all listed items.
            environment = CustomerSystems[0].Environment;
        }

        // No remembered id for that environment leaves every item unselected.
        if (_rememberMeService.LoadRememberMe().UserGuids.TryGetValue(environment, out var previouslySelectedCustomerSystemId) is false)
        {
            return;
        }

        // A remembered id that is no longer in the list gives null and ends here without selecting
        // anything.
        var mostRecentlySelectedCustomerSystem = CustomerSystems.FirstOrDefault(c => c.CustomerSystemId.Equals(previouslySelectedCustomerSystemId));

        if (mostRecentlySelectedCustomerSystem is null)
        {
            return;
        }

        // This only marks the item, so the user still has to run the select command to
        // authenticate.
        mostRecentlySelectedCustomerSystem.IsSelected = true;
    }

    /// <summary>
    /// Signs in to the selected customer system and remembers it for its environment, then
    /// finishes the login; a user without an admin role there goes back to the login screen, as
    /// with a single customer system.
    /// </summary>
    [RelayCommand]
    private async Task SelectCustomerSystemAsync()
    {
        // With nothing selected the command is a no-op, and with several selected the first one in
        // list order wins.
        var selected = CustomerSystems.FirstOrDefault(c => c.IsSelected);

        if (selected is null)
        {
            return;
        }

        // Authentication is awaited before anything is stored, so if it throws, neither the
        // selection state nor the remember-me store changes.
        await AuthenticationProvider.Authenticate(selected.CustomerSystemId, selected.DisplayName, selected.Region);
        _customerSystemCache.SetSelectedId(selected.CustomerSystemId);
        _rememberMeService.StoreEnvironment(selected.Environment, selected.CustomerSystemId);

        // The role check runs after the store writes, so the choice stays remembered even when the
        // login is refused.
        if (!_authorizationProvider.HasAnyRole(UserRights.AdminRoles))
        {
            InvokeChangeScreenStateEvent(LoginScreenStates.Login, clearInputs: false);
            InvokeSnackbarMessageEvent(LoginStrings.LoginRequiresAdminRole, null);
            return;
        }

        // Awaiting the send hands control to whatever handles LoginFinishedRequestMessage before
        // the command completes.
        await _messenger.Send<LoginFinishedRequestMessage>();
    }

    [RelayCommand]
    private async Task CancelCustomerSystemSelectionAsync()
    {
        // The session is reauthenticated with the current password before switching back, and the
        // typed inputs are kept.
        await AuthenticationProvider.ReauthenticateAsync(CurrentPassword);

        InvokeChangeScreenStateEvent(LoginScreenStates.Login, clearInputs: false);
    }

    [RelayCommand]
    private async Task ShowDeleteSydetoIdDialog()
    {
        // A null username is passed as an empty string. CustomerSystems.Any() tells the dialog
        // whether any customer systems are listed.
        var result = await GenericDialogHandler.ShowDeleteSydetoIdDialog(_viewModelLocator,
                                                                       CurrentUsername ?? string.Empty,
                                                                       CustomerSystems.Any(),
                                                                       UserInterfaceConstants.LoginDialog);

        // Any other dialog result leaves the screen as it is.
        if (result is DeleteSydetoIdStatus.DeletionSucceeded)
        {
            // Remember-me data is cleared before going back to login. Unlike cancel, this switch
            // is raised with clearInputs set to true.
            InvokeClearRememberMeDataEvent();

            InvokeChangeScreenStateEvent(LoginScreenStates.Login, clearInputs: true);
        }
    }
}
