/*
 * Runs the code-entry step of a multi-factor login: it shows which kind of challenge is pending,
 * takes the code and submits it. Setting MfaChallenge updates the SMS and software-token flags and
 * the delivery destination, which feed SmsChallengeInfoText. ConfirmMfaAsync validates the code,
 * sends it with the current challenge and region, then raises the authentication response event.
 * CanConfirmMfa gates that command: it is cleared during submission and restored on any failure.
 * ResendMfaCodeAsync repeats password authentication with the current username, password and
 * region to get a fresh challenge.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common.ValidationAttributes;
using dalbeNia.wpf.IxneZo.Login.Common;
using MaterialDesignThemes.Wpf;
using JaldaTra.Application.CustomerSystem;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Domain.Identity;
using JaldaTra.Presentation;
using System.Diagnostics.CodeAnalysis;
using System.Security;

namespace dalbeNia.wpf.IxneZo.Login.MFA;

public partial class ConfirmMfaViewModel : LoginObservableValidatorBase
{
    private readonly IAuthenticationService _loginHelper;

    [ObservableProperty]
    private string _infoText = LoginStrings.SoftwareTokenChallengeInfoText;
    [ObservableProperty]
    private string _continueButtonText = LoginStrings.Continue;
    [ObservableProperty]
    private bool? _isSmsChallenge;
    [ObservableProperty]
    private bool? _isSoftwareTokenChallenge;
    [ObservableProperty]
    private string? _smsChallengePhoneNumber;
    /// <summary>
    /// Setting the code revalidates it, so an empty value gets the required error, and asks
    /// ConfirmMfaCommand to recheck whether it can run.
    /// </summary>
    [CustomRequired("Validation_Required")]
    [ObservableProperty]
    [NotifyDataErrorInfo]
    [NotifyCanExecuteChangedFor(nameof(ConfirmMfaCommand))]
    private string _mfaCode = string.Empty;
    [ObservableProperty]
    private bool _canConfirmMfa = true;

    /// <summary>
    /// SmsChallengeInfoText is computed from the phone number, so a new challenge must raise a
    /// change for it as well.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(SmsChallengeInfoText))]
    private MfaChallenge? _mfaChallenge;

    public string SmsChallengeInfoText
    {
        get
        {
            var preString = LoginStrings.SmsChallengeInfoText;
            string result;
            // string.Format throws FormatException when the localized text holds braces that are
            // not valid placeholders; the fallback then substitutes only a literal "{0}" and
            // leaves all other text unchanged.
            try
            {
                result = string.Format(preString, SmsChallengePhoneNumber);
            }
            catch (FormatException)
            {
                result = preString?.Replace("{0}", SmsChallengePhoneNumber) ?? string.Empty;
            }

            return result;
        }
    }

    public ConfirmMfaViewModel(
        ICognitoAuthService authenticationProvider,
        IMessageService messageService,
        IAuthenticationService loginHelper,
        ILocalizationService localizationService,
        ISharedLoginDataService sharedLoginDataService,
        ISnackbarMessageQueue snackbarMessageQueue,
        IDispatcherHelper dispatcherHelper) : base(
        authenticationProvider ?? throw new ArgumentNullException(nameof(authenticationProvider)),
        messageService ?? throw new ArgumentNullException(nameof(messageService)),
        sharedLoginDataService ?? throw new ArgumentNullException(nameof(sharedLoginDataService)),
        snackbarMessageQueue ?? throw new ArgumentNullException(nameof(snackbarMessageQueue)),
        dispatcherHelper ?? throw new ArgumentNullException(nameof(dispatcherHelper)),
        localizationService ?? throw new ArgumentNullException(nameof(localizationService)))
    {
        _loginHelper = loginHelper ?? throw new ArgumentNullException(nameof(loginHelper));
    }

    public override void UpdateLocalization()
    {
        InfoText = LoginStrings.SoftwareTokenChallengeInfoText;
        ContinueButtonText = LoginStrings.Continue;
        // SmsChallengeInfoText has no backing field, so it must be re-raised by hand to show the
        // new language.
        OnPropertyChanged(nameof(SmsChallengeInfoText));
        base.UpdateLocalization();
    }

    public override void SetVisible(string username, SecureString password, IRegionItemViewModel currentRegion, IEnumerable<IRegionItemViewModel> regions)
    {
        CanConfirmMfa = true;
        // Clearing the code triggers the required check, so errors are cleared after it; passing
        // null clears the errors of every property.
        MfaCode = null;
        ClearErrors(null);
        base.SetVisible(username, password, currentRegion, regions);
    }

    [RelayCommand]
    protected virtual async Task ResendMfaCodeAsync()
    {
        if (CurrentSelectedRegion == null || CurrentUsername == null || CurrentPassword == null)
        {
            throw new InvalidOperationException("Current region is null");
        }

        var response = await _loginHelper.AuthenticateWithPassword(CurrentSelectedRegion.CognitoEnvironment, CurrentUsername, CurrentPassword);
        // Only a new pending challenge means a code was sent again. Any other outcome, including a
        // null response, is passed on as an ordinary authentication response.
        if (response != null && response.AuthResult == AuthResult.RequiresRespondingToChallenge)
        {
            MfaChallenge = response.Challenge;

            InvokeSnackbarMessageEvent(LoginStrings.CodeSentSuccessfully, UserInterfaceConstants.DefaultSnackbarDuration);
        }
        else
        {
            InvokeAuthenticationResponseEvent(new AuthenticationResponseEventArgs(response));
        }
    }

    [RelayCommand(CanExecute = nameof(CanConfirmMfa))]
    protected virtual async Task ConfirmMfaAsync()
    {
        // Disabled before the await so a second click cannot submit the same code twice while the
        // first call is still running.
        CanConfirmMfa = false;
        InvokeCloseSnackbarMessageEvent();

        if (!ValidateAll())
        {
            CanConfirmMfa = true;
            return;
        }

        try
        {
            var response = await _loginHelper.AuthenticateWithMfaChallenge(CurrentSelectedRegion?.CognitoEnvironment, MfaChallenge, MfaCode);
            InvokeAuthenticationResponseEvent(new AuthenticationResponseEventArgs(response));
            // After a successful response the command stays disabled.
            if (!response.IsSuccessful)
            {
                CanConfirmMfa = true;
            }
        }
        catch (CognitoException e)
        {
            // Cognito errors go to a message box instead of the response event, and the user may
            // try again.
            MessageService.ShowError(e.Message, string.Empty);
            CanConfirmMfa = true;
        }
    }

    partial void OnMfaChallengeChanged(MfaChallenge? value)
    {
        // Both flags compare the enum's name as text. A null challenge sets both to false, not
        // null, and clears the phone number.
        IsSmsChallenge = value?.ChallengeName.ToString() == "SmsMfa";
        IsSoftwareTokenChallenge = value?.ChallengeName.ToString() == "SoftwareTokenMfa";
        SmsChallengePhoneNumber = value?.Parameters.CodeDeliveryDestination;
    }
}
