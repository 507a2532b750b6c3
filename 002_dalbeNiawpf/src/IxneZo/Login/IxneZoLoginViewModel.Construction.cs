/*
 * Sets up the login screen's view model: it stores the injected services, creates one child view
 * model per login screen, subscribes to messenger messages and update-status changes, builds the
 * language and region lists, restores remembered input, and picks the first screen to show.
 * Request messages are answered by calling LoginAsync or OnLoginFinished on the recipient and
 * replying with their result. Dispose reverses every messenger registration and the update event
 * subscription made in the constructor. The remaining members clear stored remember-me data or
 * login inputs and keep the scroll area's height in step with the window size.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Login.Bootstrapper;
using dalbeNia.wpf.IxneZo.Login.Common;
using dalbeNia.wpf.IxneZo.Login.CustomerSystemSelection;
using dalbeNia.wpf.IxneZo.Login.ForgotPassword;
using dalbeNia.wpf.IxneZo.Login.ForgotPassword.Confirm;
using dalbeNia.wpf.IxneZo.Login.LoginControl;
using dalbeNia.wpf.IxneZo.Login.MFA;
using dalbeNia.wpf.IxneZo.Login.MFA.Register;
using dalbeNia.wpf.IxneZo.Login.Signup;
using dalbeNia.wpf.IxneZo.Messages;
using MaterialDesignThemes.Wpf;
using JaldaTra.Application.Common;
using JaldaTra.Application.LocalStorage;
using JaldaTra.Domain.Identity;
using JaldaTra.Presentation;
using JaldaTra.Shared;

#pragma warning disable SA1124

namespace dalbeNia.wpf.IxneZo.Login;

public partial class IxneZoLoginViewModel : LoginObservableValidatorBase
{
    private readonly IMessenger _messenger;
    private readonly IAuthenticationService _loginHelper;
    private readonly IItemListProvider _customerSystemQueries;
    private readonly ISelectionState _customerSystemCache;
    private readonly IUserCredentialManager _credentialManager;
    private readonly IPermissionChecker _authorizationProvider;
    private readonly IRememberMeStore _rememberMeService;
    private readonly IViewModelLocator _viewModelLocator;
    private readonly ObservableCollection<CustomerSystemItem> _customerSystems = [];

    /// <summary>
    /// Filled once in the constructor from the environments the authentication provider reports; it
    /// is not rebuilt afterwards.
    /// </summary>
    private readonly ObservableCollection<IRegionItemViewModel> _regions;

    private readonly IUpdateProvider _updateProvider;

    private readonly IBuildInfoProvider _buildInfoProvider;

    private readonly ILanguageCatalog _languageService;

    /// <summary>
    /// The screen currently shown, which ChangeScreenState sets.
    /// </summary>
    private LoginScreenStates _currentState;

    [ObservableProperty]
    private bool _isLoginGridVisible;

    [ObservableProperty]
    private bool _isRememberMeEnabled;

    [ObservableProperty]
    private bool _isSsoLoginEnabled;

    [ObservableProperty]
    private bool _isSnackbarWithQueueActive;

    [ObservableProperty]
    private bool _isAutoLoginEnabled;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(SmsChallengePhoneNumber))]
    private MfaChallenge? _mfaChallenge;

    [ObservableProperty]
    private SignupViewModel _signupViewModel;

    [ObservableProperty]
    private LoginControlViewModel _loginControlViewModel;

    [ObservableProperty]
    private ConfirmSignupViewModel _confirmSignupViewModel;

    [ObservableProperty]
    private CustomerSystemSelectionViewModel _customerSystemSelectionViewModel;

    [ObservableProperty]
    private ConfirmMfaViewModel _confirmMfaViewModel;

    [ObservableProperty]
    private MfaRegistrationViewModel _mfaRegistrationViewModel;

    [ObservableProperty]
    private SmsMfaRegistrationViewModel _smsMfaRegistrationViewModel;

    [ObservableProperty]
    private SoftwareTokenMfaRegistrationViewModel _softwareTokenMfaRegistrationViewModel;

    [ObservableProperty]
    private ConfirmMfaRegistrationViewModel _confirmMfaRegistrationViewModel;

    [ObservableProperty]
    private ForgotPasswordViewModel _forgotPasswordViewModel;

    [ObservableProperty]
    private ConfirmForgotPasswordViewModel _confirmForgotPasswordViewModel;

    [ObservableProperty]
    private BootstrapperViewModel _bootstrapperViewModel;

    [ObservableProperty]
    private ICollectionView _availableLanguagesCollectionView;

    [ObservableProperty]
    private string _confirmationCode = string.Empty;

    [ObservableProperty]
    private double _windowMinHeight = 464;

    [ObservableProperty]
    private double _rectangleMinHeight = 300;

    [ObservableProperty]
    private string _smsMfaPhoneNumber = string.Empty;

    [ObservableProperty]
    private string _smsMfaPhoneNumberDestination = string.Empty;

    /// <summary>
    /// Starts at the same 1030 cap that OnSizeChanged enforces.
    /// </summary>
    [ObservableProperty]
    private double _scrollViewerHeight = 1030;

    [ObservableProperty]
    private Language _selectedLanguage;

    [ObservableProperty]
    private string _versionLabel;

    /// <summary>
    /// The last exception a screen change raised, kept here instead of escaping the async void
    /// handler.
    /// </summary>
    [ObservableProperty]
    private Exception? _error;

    public IxneZoLoginViewModel(
        IMessageService messageService,
        ICognitoAuthService authenticationProvider,
        IRememberMeStore rememberMeService,
        IViewModelLocator viewModelLocator,
        ISnackbarMessageQueue snackbarMessageQueue,
        IUserCredentialManager userCredentialManager,
        IPermissionChecker authorizationProvider,
        IItemListProvider customerSystemQueries,
        ISelectionState customerSystemCache,
        IAuthenticationService loginHelper,
        IMessenger messenger,
        ISharedLoginDataService sharedLoginDataService,
        IUpdateProvider updateProvider,
        IBuildInfoProvider buildInfoProvider,
        IDispatcherHelper dispatcherHelper,
        ILanguageCatalog languageService,
        ILocalizationService localizationService)
        : base(authenticationProvider, messageService, sharedLoginDataService, snackbarMessageQueue, dispatcherHelper, localizationService)
    {
        _updateProvider = updateProvider;
        _buildInfoProvider = buildInfoProvider;
        _messenger = messenger;
        _loginHelper = loginHelper;
        _customerSystemQueries = customerSystemQueries;
        _customerSystemCache = customerSystemCache;
        // The queue also goes to the base constructor; this public property exposes the same
        // instance for binding.
        SnackbarMessageQueue = snackbarMessageQueue;
        _languageService = languageService;
        _rememberMeService = rememberMeService;
        _credentialManager = userCredentialManager;
        _authorizationProvider = authorizationProvider;
        _viewModelLocator = viewModelLocator;

        SignupViewModel = RegisterViewModel<SignupViewModel>();
        LoginControlViewModel = RegisterViewModel<LoginControlViewModel>();
        CustomerSystemSelectionViewModel = RegisterViewModel<CustomerSystemSelectionViewModel>();
        ConfirmSignupViewModel = RegisterViewModel<ConfirmSignupViewModel>();
        ConfirmMfaViewModel = RegisterViewModel<ConfirmMfaViewModel>();
        MfaRegistrationViewModel = RegisterViewModel<MfaRegistrationViewModel>();
        SoftwareTokenMfaRegistrationViewModel = RegisterViewModel<SoftwareTokenMfaRegistrationViewModel>();
        SmsMfaRegistrationViewModel = RegisterViewModel<SmsMfaRegistrationViewModel>();
        ConfirmMfaRegistrationViewModel = RegisterViewModel<ConfirmMfaRegistrationViewModel>();
        ForgotPasswordViewModel = RegisterViewModel<ForgotPasswordViewModel>();
        ConfirmForgotPasswordViewModel = RegisterViewModel<ConfirmForgotPasswordViewModel>();
        BootstrapperViewModel = RegisterViewModel<BootstrapperViewModel>();

        // Each registration uses this instance as the recipient, so Dispose can remove all of them
        // by message type.
        messenger.Register<ShowSnackbarMessage>(this, OnShowSnackBarMessage);
        // This overload passes the recipient into the lambda so the handler does not capture this.
        // The reply carries whatever LoginAsync returns, which lets the sender wait on the
        // outcome.
        messenger.Register<IxneZoLoginViewModel, InitiateAuthenticationRequestMessage>(
            this,
            (recipient, message) =>
            {
                message.Reply(recipient.LoginAsync());
            });
        messenger.Register<IxneZoLoginViewModel, LoginFinishedRequestMessage>(
            this,
            (recipient, message) =>
            {
                message.Reply(recipient.OnLoginFinished());
            });

        // The recipient argument is ignored; only the message's Response is forwarded.
        messenger.Register<SsoAuthenticationCompletedMessage>(
            this,
            (_, m) => OnSsoAuthenticationCompleted(m.Response));

        // Detached in Dispose; otherwise the provider's event would keep a reference to this view
        // model.
        _updateProvider.StatusChanged += OnUpdateAvailable;

        var availableLanguages = languageService.GetLanguages();
        // The default view is the one WPF shares for this collection, so any sorting or filtering
        // applied to it shows up in every binding that uses the same collection.
        AvailableLanguagesCollectionView = CollectionViewSource.GetDefaultView(availableLanguages);

        // Each environment becomes one region item, with its Name used as both Name and
        // DisplayName.
        var regions = authenticationProvider.GetAvailableEnvironments();
        _regions = new ObservableCollection<IRegionItemViewModel>(
            regions.Select(x => new RegionItemViewModel
            {
                Name = x.Name,
                DisplayName = x.Name,
                CognitoEnvironment = x.CognitoEnvironment
            }));
        // Runs after _regions has been built, and before IsRememberMeEnabled is read below.
        TryToRememberUserNameAndRegion();

        // A pending update sends the user straight to the bootstrapper screen and passes false.
        // Otherwise the login screen is shown and the flag is the inverse of IsRememberMeEnabled:
        // if remember-me is on, false is passed.
        if (_updateProvider.HasUpdate)
        {
            ChangeScreenState(LoginScreenStates.Bootstrapper, false);
        }
        else
        {
            ChangeScreenState(LoginScreenStates.Login, !IsRememberMeEnabled);
        }

        // Joins the localized "Version" text and the build info with a single space between them.
        VersionLabel = $"{LoginStrings.Version} {_buildInfoProvider.GetBuildInfo()}";
    }

    public event EventHandler? LoginFinished;

    public ISnackbarMessageQueue SnackbarMessageQueue { get; set; }

    /// <summary>
    /// Empty string when there is no challenge or it has no delivery destination.
    /// </summary>
    public string SmsChallengePhoneNumber => MfaChallenge?.Parameters.CodeDeliveryDestination ?? string.Empty;

    /// <summary>
    /// Unregisters the same four message types and the same event handler that the constructor
    /// attached.
    /// </summary>
    public override void Dispose()
    {
        _messenger.Unregister<ShowSnackbarMessage>(this);
        _messenger.Unregister<InitiateAuthenticationRequestMessage>(this);
        _messenger.Unregister<LoginFinishedRequestMessage>(this);
        _messenger.Unregister<SsoAuthenticationCompletedMessage>(this);
        _updateProvider.StatusChanged -= OnUpdateAvailable;
    }

    /// <summary>
    /// If <c>ssoLogin</c> is not provided, the remembered <c>SsoLogin</c> value is kept.
    /// </summary>
    public void ClearRememberMeData(bool? ssoLogin = null)
    {
        // The stored state is read first so that the user name can be written back unchanged.
        var rememberMeState = _rememberMeService.LoadRememberMe();
        // A new state object replaces the stored one. Only UserName and SsoLogin are copied, so
        // any other property takes its default. For example, with ssoLogin null and a stored
        // SsoLogin of true, true is kept; passing false overwrites it.
        _rememberMeService.SaveRememberMe(
            new RememberMeState
            {
                UserName = rememberMeState.UserName,
                SsoLogin = ssoLogin ?? rememberMeState.SsoLogin
            });
        // The saved credential is removed whichever ssoLogin value was given.
        _credentialManager.DeleteCredential();
    }

    public void ClearLoginInputs()
    {
        // Errors are cleared on both this view model and the login control's view model, because
        // each keeps its own validation state.
        ClearErrors();
        LoginControlViewModel.LoginUsername = null;
        LoginControlViewModel.LoginCurrentRegion = null;
        LoginControlViewModel.IsRememberMeEnabled = false;
        // The password is reset through this call rather than by setting a property, as the other
        // fields are.
        LoginControlViewModel.InvokePasswordCleared();
        LoginControlViewModel.ClearErrors();
    }

    [RelayCommand]
    public void OnSizeChanged(SizeChangedEventArgs args)
    {
        var newSize = args.NewSize;
        // Leaves 174 units of the window height for the content outside the scroll area. For
        // example, a new height of 900 gives 726.
        ScrollViewerHeight = newSize.Height - 174;

        // Caps the height at 1030. A window of 1300 first gives 1126, which is then cut to 1030.
        if (ScrollViewerHeight > 1030)
        {
            ScrollViewerHeight = 1030;
        }
    }
}
