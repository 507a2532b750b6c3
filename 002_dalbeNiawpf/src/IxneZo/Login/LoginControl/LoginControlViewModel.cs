/*
 * Backs the login form. The view model keeps its own validated username, password and region
 * properties and copies each change into the matching base-class property. LoginAsync checks the
 * input and then takes one of two routes. With SSO on, it opens the browser at an authorization
 * URL. Otherwise it sends InitiateAuthenticationRequestMessage through the messenger. Switching
 * SSO rebuilds the region list, SetVisible fills the fields before the base class runs, and
 * SsoLoginComplete clears the in-progress state that DoSsoLogin sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common.ValidationAttributes;
using dalbeNia.wpf.IxneZo.Login.Common;
using MaterialDesignThemes.Wpf;
using JaldaTra.Presentation;

namespace dalbeNia.wpf.IxneZo.Login.LoginControl;

public partial class LoginControlViewModel : LoginObservableValidatorBase
{
    private readonly IMessenger _messenger;
    private readonly ISsoProvider _ssoProvider;
    private readonly IWebHelperWrapper _webHelperWrapper;

    public event EventHandler? PasswordCleared;

    public LoginControlViewModel(ICognitoAuthService authenticationProvider, IMessageService messageService, ILocalizationService localizationService,
        ISharedLoginDataService sharedLoginDataService, IMessenger messenger, ISnackbarMessageQueue snackbarMessageQueue, IDispatcherHelper dispatcherHelper,
        ISsoProvider ssoProvider, IWebHelperWrapper webHelperWrapper)
        : base(authenticationProvider, messageService, sharedLoginDataService, snackbarMessageQueue, dispatcherHelper, localizationService)
    {
        _messenger = messenger;
        _ssoProvider = ssoProvider;
        _webHelperWrapper = webHelperWrapper;
    }

    /// <summary>
    /// A null Regions gives a null comparison, which counts as false, so selection is enabled only
    /// with two or more regions. Since this value is computed, OnRegionsUpdated raises its change
    /// notification.
    /// </summary>
    public bool IsRegionSelectionEnabled => Regions?.Count > 1;

    #region Observables

    #region Validation

    [ObservableProperty]
    [NotifyDataErrorInfo]
    [CustomRequired("Validation_Required")]
    private IRegionItemViewModel _loginCurrentRegion;

    /// <summary>
    /// Keeps the base CurrentRegion in step with the validated selection.
    /// </summary>
    partial void OnLoginCurrentRegionChanged(IRegionItemViewModel value)
    {
        CurrentRegion = value;
    }

    #endregion

    #region Remember currently available

    [ObservableProperty]
    private bool _isRememberMeEnabled;

    #endregion

    #region Sso

    [ObservableProperty]
    private bool _isSsoLoginEnabled;

    /// <summary>
    /// The list comes from GetAvailableEnvironments when SSO is on and GetSelectableEnvironments
    /// when it is off. The previous selection is captured first because Regions and
    /// LoginCurrentRegion are replaced below.
    /// </summary>
    partial void OnIsSsoLoginEnabledChanged(bool value)
    {
        var lastUsedCognitoEnvironment = LoginCurrentRegion;

        IReadOnlyList<IRegionItemViewModel> regions;

        if (value)
        {
            var validRegions = AuthenticationProvider.GetAvailableEnvironments();
            regions = validRegions.Select(x => new RegionItemViewModel { Name = x.Name, DisplayName = x.DisplayName, CognitoEnvironment = x.CognitoEnvironment }).ToList();
        }
        else
        {
            var regionsWithoutSso = AuthenticationProvider.GetSelectableEnvironments();
            regions = regionsWithoutSso.Select(x => new RegionItemViewModel { Name = x.Name, DisplayName = x.DisplayName, CognitoEnvironment = x.CognitoEnvironment }).ToList();
        }

        Regions = regions.ToList();

        // Regions are matched by CognitoEnvironment, not by instance, because every item is newly
        // built. If there is no match, the first entry is chosen, and an empty list would throw
        // here.
        var matchingRegion = regions.FirstOrDefault(o => o.CognitoEnvironment == lastUsedCognitoEnvironment?.CognitoEnvironment);
        LoginCurrentRegion = matchingRegion ?? regions[0];
    }

    #endregion

    #region Login

    [ObservableProperty]
    [NotifyDataErrorInfo]
    [RegexBasedInputValidation(RegexValidationType.Email)]
    [CustomRequired("Validation_Required")]
    private string _loginUsername;

    partial void OnLoginUsernameChanged(string value)
    {
        UserName = value;
    }

    [ObservableProperty]
    [NotifyDataErrorInfo]
    [CustomRequired("Validation_Required")]
    private SecureString? _loginPassword;

    partial void OnLoginPasswordChanged(SecureString? value)
    {
        Password = value;
    }

    [RelayCommand]
    public virtual Task LoginAsync()
    {
        return DoLoginAsync();
    }

    async Task DoLoginAsync()
    {
        // The SSO route checks only username and region, and a password is not needed.
        if (IsSsoLoginEnabled)
        {
            // The username and region are validated explicitly so that GetErrors below reflects
            // their current values.
            ValidateProperty(LoginUsername, nameof(LoginUsername));
            ValidateProperty(LoginCurrentRegion, nameof(LoginCurrentRegion));

            var hasLoginUsernameRequired = !string.IsNullOrEmpty(LoginUsername);
            var hasLoginUsernameWithoutError = !GetErrors(nameof(LoginUsername)).Any();
            var isLoginUsernameErrorFree = hasLoginUsernameRequired && hasLoginUsernameWithoutError;

            var hasCurrentRegion = LoginCurrentRegion is not null;
            var hasCurrentRegionWithoutError = !GetErrors(nameof(LoginCurrentRegion)).Any();
            var isCurrentRegionErrorFree = hasCurrentRegion && hasCurrentRegionWithoutError;

            if (!isLoginUsernameErrorFree || !isCurrentRegionErrorFree)
            {
                InvokeSnackbarMessageEvent(LoginStrings.IxneZoLoginWindow_Required_Information_Missing, UserInterfaceConstants.DefaultSnackbarDuration);
                return;
            }

            await DoSsoLogin();
            return;
        }

        var password = LoginPassword;
        // An empty SecureString becomes null, so the required rule treats it as missing. For
        // example, Length 0 becomes null, the check below fails, and the snackbar is shown.
        if (password is { Length: 0 })
        {
            LoginPassword = null;
        }

        ValidateAll(false, false);

        // Username errors are read from GetErrors, while the password and region are tested only
        // for null.
        if (LoginCurrentRegion is null || GetErrors(nameof(LoginUsername)).Any() || LoginPassword is null)
        {
            InvokeSnackbarMessageEvent(LoginStrings.IxneZoLoginWindow_Required_Information_Missing, UserInterfaceConstants.DefaultSnackbarDuration);
            return;
        }

        // The actual credential login is left to whichever recipient handles this message.
        await _messenger.Send<InitiateAuthenticationRequestMessage>();
    }

    async Task DoSsoLogin()
    {
        // The environment is set from the chosen region before the URL is built. The in-progress
        // flags set next stay on until SsoLoginComplete runs, including after a failure in the
        // catch below.
        AuthenticationProvider.SetEnvironment(LoginCurrentRegion.CognitoEnvironment);
        IsSsoLoginInProgress = true;
        IsCancelSsoLoginButtonVisible = true;
        LoginButtonText = LoginStrings.AuthenticatingInBrowser;

        try
        {
            var authorizationUrl = _ssoProvider.BuildAuthorizeUrl(LoginUsername);

            // Opening the URL runs on a separate task so the caller's thread is not held, and its
            // exceptions reach the catch through the await.
            await Task.Factory.StartNew(() => _webHelperWrapper.OpenUrlInNewWindow(authorizationUrl));
        }
        catch (Exception e)
        {
            MessageService.ShowError("Failed to open browser for SSO login", e.Message);
        }
    }

    #endregion

    #region Texts

    [ObservableProperty]
    private string _cancelSsoLoginButtonText = LoginStrings.Cancel;

    [ObservableProperty]
    private string _rememberMeCheckBoxText = LoginStrings.RememberRegionAndEmail;

    [ObservableProperty]
    private string _resetPasswordButtonText = LoginStrings.ResetPassword;

    [ObservableProperty]
    private string _newUserText = LoginStrings.NewUser;

    [ObservableProperty]
    private string _signupButtonText = LoginStrings.Signup;

    [ObservableProperty]
    private string _ssoLoginToggleButtonText = LoginStrings.SsoLoginToggleText;

    #endregion

    #region ButtonCommands

    [RelayCommand]
    void CancelSsoLogin()
    {
        SsoLoginComplete();
    }

    [RelayCommand]
    void ToForgotPassword()
    {
        InvokeChangeScreenStateEvent(LoginScreenStates.ForgotPassword, false);
    }

    [RelayCommand]
    void ToSignup()
    {
        InvokeChangeScreenStateEvent(LoginScreenStates.SignUp, false);
    }

    #endregion

    #endregion

    #region class functions

    /// <summary>
    /// The initializers read the strings only once, so after a language change each text is read
    /// again before the base updates its own.
    /// </summary>
    public override void UpdateLocalization()
    {
        CancelSsoLoginButtonText = LoginStrings.Cancel;
        RememberMeCheckBoxText = LoginStrings.RememberRegionAndEmail;
        ResetPasswordButtonText = LoginStrings.ResetPassword;
        NewUserText = LoginStrings.NewUser;
        SignupButtonText = LoginStrings.Signup;
        SsoLoginToggleButtonText = LoginStrings.SsoLoginToggleText;

        base.UpdateLocalization();
    }

    public override void OnRegionsUpdated()
    {
        // The base handles its own updates first, then the computed flag is re-announced.
        base.OnRegionsUpdated();
        OnPropertyChanged(nameof(IsRegionSelectionEnabled));
    }

    public override void SetVisible(string? username, SecureString? password, IRegionItemViewModel? currentRegion, IEnumerable<IRegionItemViewModel> regions)
    {
        // An empty or null username leaves the current LoginUsername untouched.
        if (!string.IsNullOrEmpty(username))
        {
            LoginUsername = username;
        }

        // A null or empty password is replaced with a new empty SecureString, so LoginPassword is
        // never null after this. The region is assigned even when it is null.
        if (password is { Length: > 0 })
        {
            LoginPassword = password;
        }
        else
        {
            LoginPassword = new SecureString();
        }

        LoginCurrentRegion = currentRegion;

        base.SetVisible(username, password, currentRegion, regions);
    }

    /// <summary>
    /// Lets subscribers react to the password being cleared.
    /// </summary>
    public void InvokePasswordCleared()
    {
        PasswordCleared?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Restores the normal login button and hides cancel. CancelSsoLogin calls this, and it is
    /// public so other code can call it when SSO finishes.
    /// </summary>
    public void SsoLoginComplete()
    {
        LoginButtonText = LoginStrings.LogIn;
        IsSsoLoginInProgress = false;
        IsCancelSsoLoginButtonVisible = false;
    }

    #endregion
}
