/*
 * Base view model for the login screens. It holds the user name, password, region and the
 * localized labels, and checks the inputs against the validation attributes. Values typed on one
 * screen are written into the shared login data service, and changes reported by that service are
 * raised again as property notifications, so every screen using the same service sees the same
 * values. Subclasses call the protected and internal helpers to map authentication results to
 * messages, show or hide progress, and raise the screen, snackbar and remember-me events that the
 * hosting view handles.
 */
using System.ComponentModel.DataAnnotations;
using System.Security;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.ValidationAttributes;
using MaterialDesignThemes.Wpf;
using JaldaTra.Domain.Identity;
using JaldaTra.Presentation;

namespace dalbeNia.wpf.IxneZo.Login.Common;

public partial class LoginObservableValidatorBase : ObservableValidatorWithSnackbar
{
    protected readonly IMessageService MessageService;
    protected ILocalizationService LocalizationService;
    /// <summary>
    /// Shared across login screens; the property hooks below write into it, and its change events
    /// drive this instance's notifications.
    /// </summary>
    private readonly ISharedLoginDataService _sharedLoginDataService;

    [ObservableProperty]
    private ICollection<IRegionItemViewModel> _regions;
    
    /// <summary>
    /// NotifyDataErrorInfo makes the generated setter validate on every assignment, so errors show
    /// while the user types.
    /// </summary>
    [RegexBasedInputValidation(RegexValidationType.Password)]
    [ObservableProperty]
    [NotifyDataErrorInfo]
    [CustomRequired("Validation_Required")]
    private SecureString _password;
    
    /// <summary>
    /// No NotifyDataErrorInfo here, so Required is only checked when a full validation pass runs,
    /// not on each assignment.
    /// </summary>
    [ObservableProperty]
    [Required]
    private IRegionItemViewModel _currentRegion;

    [ObservableProperty]
    private bool _isVisible;
    [ObservableProperty]
    private bool _isProgressBarVisible;
    [ObservableProperty]
    private bool _isSsoLoginInProgress;
    [ObservableProperty]
    private bool _isCancelSsoLoginButtonVisible;
    
    /// <summary>
    /// Label texts start from the resource strings of the culture active at construction and are
    /// refreshed in UpdateLocalization.
    /// </summary>
    [ObservableProperty]
    private string _loginButtonText = LoginStrings.LogIn;
    [RegexBasedInputValidation(RegexValidationType.Email)]
    [ObservableProperty]
    [NotifyDataErrorInfo]
    [CustomRequired("Validation_Required")]
    private string _userName = string.Empty;

    [ObservableProperty]
    private string _sendTheCodeAgainButtonText = LoginStrings.SendTheCodeAgain;
    [ObservableProperty]
    private string _cancelText = CommonStrings.Cancel;
    [ObservableProperty] 
    private string _confirmationCodeHintText = LoginStrings.ConfirmationCode;
    [ObservableProperty]
    private string _codeText = LoginStrings.Code;
    [ObservableProperty] 
    private string _loginUserNameTextBoxHintText = JaldaTra.Shared.SharedStrings.Email;
    [ObservableProperty]
    private string _passwordHintText = LoginStrings.Password;
    [ObservableProperty]
    private string _comboboxLoginRegionHintText = LoginStrings.Region;
    [ObservableProperty]
    private string _continueText = LoginStrings.Continue;

    public LoginObservableValidatorBase(
        ICognitoAuthService authenticationProvider,
        IMessageService messageService, 
        ISharedLoginDataService sharedLoginDataService,
        ISnackbarMessageQueue snackbarMessageQueue,
        IDispatcherHelper dispatcherHelper, 
        ILocalizationService localizationService) : base(snackbarMessageQueue, dispatcherHelper, localizationService)
    {
        LocalizationService = localizationService;
        MessageService = messageService;
        _sharedLoginDataService = sharedLoginDataService;

        _authenticationProvider = authenticationProvider;
        // When another screen changes the shared region or user name, this raises a notification
        // so bindings here read the property again.
        _sharedLoginDataService.CurrentRegionChanged += (_, _) => OnPropertyChanged(nameof(CurrentRegion));
        _sharedLoginDataService.UsernameChanged += (_, _) => OnPropertyChanged(nameof(UserName));
    }
    
    /// <summary>
    /// Same wiring as the first constructor, except that the messenger is passed to the base class.
    /// </summary>
    public LoginObservableValidatorBase(
        ICognitoAuthService authenticationProvider,
        IMessageService messageService, 
        ISharedLoginDataService sharedLoginDataService, 
        ISnackbarMessageQueue snackbarMessageQueue,
        IDispatcherHelper dispatcherHelper, 
        IMessenger messenger, 
        ILocalizationService localizationService) : base(snackbarMessageQueue, dispatcherHelper, messenger, localizationService)
    {
        LocalizationService = localizationService;
        MessageService = messageService;
        _sharedLoginDataService = sharedLoginDataService;

        _authenticationProvider = authenticationProvider;
        _sharedLoginDataService.CurrentRegionChanged += (_, _) => OnPropertyChanged(nameof(CurrentRegion));
        _sharedLoginDataService.UsernameChanged += (_, _) => OnPropertyChanged(nameof(UserName));
    }

    public event EventHandler<ChangeScreenStateEventArgs>? ChangeScreenStateEvent;
    public event EventHandler<AuthenticationResponseEventArgs>? AuthenticationResponseEvent;
    public event EventHandler<SnackbarMessageEventArgs>? SnackbarMessageEvent;
    public event EventHandler? CloseSnackbarMessageEvent;
    public event EventHandler? ClearRememberMeDataEvent;
    
    /// <summary>
    /// These read straight from the shared service rather than this instance's backing fields.
    /// </summary>
    public SecureString? CurrentPassword => _sharedLoginDataService.Password;
    public string? CurrentUsername => _sharedLoginDataService.Username;
    
    public IRegionItemViewModel? CurrentSelectedRegion => _sharedLoginDataService.CurrentRegion;

    protected ICognitoAuthService AuthenticationProvider
    {
        get => _authenticationProvider;
    }

    /// <summary>
    /// Assigning through the generated properties runs the partial hooks, so the shared service is
    /// updated and a non-null region also sets the auth environment.
    /// </summary>
    public virtual void SetVisible(string? username, SecureString? password, IRegionItemViewModel? currentRegion, IEnumerable<IRegionItemViewModel> regions)
    {
        UserName = username;
        Password = password;
        CurrentRegion = currentRegion;
        // The collection expression copies the regions into a new list, so later changes to the
        // caller's sequence do not show up here.
        Regions = new List<IRegionItemViewModel>([..regions]);
        
        IsVisible = true;
    }

    public virtual void OnUsernameUpdated()
    {
        OnPropertyChanged(nameof(CurrentUsername));
    }

    public virtual void OnRegionsUpdated()
    {
        OnPropertyChanged(nameof(Regions));
    }

    /// <summary>
    /// Errors are cleared and validated again so that any current messages are produced anew after
    /// a language switch; the labels are then reset and the base refresh runs last.
    /// </summary>
    public override void UpdateLocalization()
    {
        ClearErrors();
        ValidateAll();
        
        SendTheCodeAgainButtonText = LoginStrings.SendTheCodeAgain;
        CancelText = CommonStrings.Cancel;
        ConfirmationCodeHintText = LoginStrings.ConfirmationCode;
        CodeText = LoginStrings.Code;
        LoginUserNameTextBoxHintText = JaldaTra.Shared.SharedStrings.Email;
        PasswordHintText = LoginStrings.Password;
        ComboboxLoginRegionHintText = LoginStrings.Region;
        ContinueText = LoginStrings.Continue;
        LoginButtonText = LoginStrings.LogIn;

        base.UpdateLocalization();
    }

    /// <summary>
    /// The highlightErrors argument is ignored: true is always passed, so callers cannot suppress
    /// highlighting.
    /// </summary>
    public override bool ValidateAll(bool highlightErrors = false, bool preserveExistingErrors = false)
    {
        return base.ValidateAll(true, preserveExistingErrors);
    }

    /// <summary>
    /// Three results go to the snackbar with no duration. NotAuthorized shows the response's own
    /// error text, while the other two use localized strings. Every other result goes to the
    /// message service with the response error.
    /// </summary>
    protected void HandleAuthenticationResult(AuthenticationResponse response)
    {
        switch(response.AuthResult)
        {
            case AuthResult.IncorrectConfirmationCode:
                InvokeSnackbarMessageEvent(LoginStrings.IncorrectConfirmationCode, null);
                break;
            case AuthResult.NotAuthorized:
                InvokeSnackbarMessageEvent(response.Error, null);
                break;
            case AuthResult.AccountLocked:
                InvokeSnackbarMessageEvent(LoginStrings.AccountLocked, null);
                break;
            default:
                MessageService.ShowError(response.Error, String.Empty);
                break;
        }
    }
     
    protected void SetProgressBarVisible(bool visible)
    {
        IsProgressBarVisible = visible;
    }

    /// <summary>
    /// The login steps have finished, so the progress shown for them ends.
    /// </summary>
    protected virtual Task OnMessageReceived(IxneZoLoginCompleteMessage message)
    {
        // Overrides that skip the base call leave the progress bar visible.
        SetProgressBarVisible(false);
        return Task.CompletedTask;
    }

    /// <summary>
    /// The null-conditional invoke makes these helpers do nothing when no handler is attached;
    /// clearInputs defaults to false.
    /// </summary>
    internal void InvokeChangeScreenStateEvent(LoginScreenStates screenState, bool clearInputs = false)
    {
        ChangeScreenStateEvent?.Invoke(this, new ChangeScreenStateEventArgs(screenState, clearInputs));
    }
    
    internal void InvokeAuthenticationResponseEvent(AuthenticationResponseEventArgs response)
    {
        AuthenticationResponseEvent?.Invoke(this, response);
    }

    internal void InvokeCloseSnackbarMessageEvent()
    {
        CloseSnackbarMessageEvent?.Invoke(this, EventArgs.Empty);
    }
    
    internal void InvokeSnackbarMessageEvent(string message, int? duration)
    {
        SnackbarMessageEvent?.Invoke(this, new SnackbarMessageEventArgs(message, duration));
    }

    internal void InvokeClearRememberMeDataEvent()
    {
        ClearRememberMeDataEvent?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Generated hook that runs only when the Regions value actually changes, including the new
    /// list assigned in SetVisible.
    /// </summary>
    partial void OnRegionsChanged(ICollection<IRegionItemViewModel> value)
    {
        OnRegionsUpdated();
    }

    /// <summary>
    /// The shared service is updated first, so CurrentUsername already returns the new value when
    /// its notification fires.
    /// </summary>
    partial void OnUserNameChanged(string? value)
    {
        _sharedLoginDataService.Username = value;
        OnUsernameUpdated();
    }
    
    partial void OnPasswordChanged(SecureString? value)
    {
        _sharedLoginDataService.Password = value;
    }

    /// <summary>
    /// A null region clears the shared value but leaves the authentication environment as it was; a
    /// non-null one switches the auth provider to that region's environment.
    /// </summary>
    partial void OnCurrentRegionChanged(IRegionItemViewModel? value)
    {
        _sharedLoginDataService.CurrentRegion = value;
        if (value != null)
        {
            AuthenticationProvider.SetEnvironment(value.CognitoEnvironment);
        }
    }

    /// <summary>
    /// Assigned in both constructors and read through the AuthenticationProvider property.
    /// </summary>
    private readonly ICognitoAuthService _authenticationProvider;
}
