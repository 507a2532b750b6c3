/*
 * Registers an authenticator-app (TOTP) second factor as part of the login flow.
 * InitiateSoftwareTokenAssociationAsync gets a secret from the authentication provider, turns it
 * into a QR code bitmap for the view, and then shows the view. The user scans the code and types
 * the app's code, which RegisterMfaCodeAsync validates and verifies. On success it sets
 * software-token MFA as the preference, shows a completion message and switches to the login
 * screen.
 */
using System.Drawing;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common.ValidationAttributes;
using dalbeNia.wpf.IxneZo.Login.Common;
using MaterialDesignThemes.Wpf;
using JaldaTra.Domain.Identity;
using JaldaTra.Presentation;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Threading.Tasks;

namespace dalbeNia.wpf.IxneZo.Login.MFA.Register;

public partial class SoftwareTokenMfaRegistrationViewModel : LoginObservableValidatorBase
{
    private readonly IQRCodeService _qrCodeService;

    /// <summary>
    /// Besides the required check used by ValidateAll, each change to the code raises
    /// CanExecuteChanged on the register command.
    /// </summary>
    [CustomRequired("Validation_Required")]
    [NotifyCanExecuteChangedFor(nameof(RegisterMfaCodeCommand))]
    [NotifyDataErrorInfo]
    [ObservableProperty] private string _mfaCode;
    /// <summary>
    /// Holds a Bitmap despite its name and is set only by GenerateQrCode.
    /// </summary>
    [ObservableProperty] private Bitmap _qrCodeByteArray;

    [ObservableProperty]
    private string _scanTheQrWithYourAuthenticationAppAndEnterTheVerificationCodeText =
        LoginStrings.ScanTheQrWithYourAuthenticationAppAndEnterTheVerificationCode;

    public SoftwareTokenMfaRegistrationViewModel(
        ICognitoAuthService authenticationProvider,
        IMessageService messageService,
        IQRCodeService qrCodeService,
        ISharedLoginDataService sharedLoginDataService,
        ISnackbarMessageQueue snackbarMessageQueue,
        IDispatcherHelper dispatcherHelper,
        ILocalizationService localizationService) : base(authenticationProvider, messageService,
        sharedLoginDataService, snackbarMessageQueue, dispatcherHelper, localizationService)
    {
        _qrCodeService = qrCodeService;
    }
    public virtual async Task InitiateSoftwareTokenAssociationAsync()
    {
        // The response's SecretCode is the shared key the authenticator app needs.
        InitiateSoftwareTokenAssociationResponse response = await AuthenticationProvider.InitiateSoftwareTokenAssociation();

        GenerateQrCode(response.SecretCode);

        // If the provider call throws, this line is never reached and the view stays hidden.
        IsVisible = true;
    }

    public override void UpdateLocalization()
    {
        // Reassigning re-reads the string in the current language and raises change notification
        // for the binding.
        ScanTheQrWithYourAuthenticationAppAndEnterTheVerificationCodeText =
            LoginStrings.ScanTheQrWithYourAuthenticationAppAndEnterTheVerificationCode;
        base.UpdateLocalization();
    }

    [RelayCommand]
    protected virtual async Task RegisterMfaCodeAsync()
    {
        // Clears any earlier snackbar so an old error does not stay on screen during a new
        // attempt.
        InvokeCloseSnackbarMessageEvent();

        // An empty code stops here, leaving field errors instead of calling the provider.
        if (!ValidateAll())
        {
            return;
        }
        var authenticationParams = new VerifySoftwareTokenParam("JaldaTra", MfaCode);

        AuthenticationResponse authenticationResponse =
             await AuthenticationProvider.VerifySoftwareToken(authenticationParams);

        // A null response does not match this pattern, so it goes on to set the preference.
        if (authenticationResponse is { IsSuccessful: false })
        {
            HandleAuthenticationResult(authenticationResponse);
            return;
        }

        // Software token gets true for both flags, while email and SMS get false for both.
        var mfaConfiguration = new MfaConfiguration(new MfaEmailConfiguration(false, false), new MfaSoftwareTokenConfiguration(true, true), new MfaSmsConfiguration(false, false));
        await AuthenticationProvider.SetMfaPreference(mfaConfiguration);

        InvokeSnackbarMessageEvent(LoginStrings.SignUpCompletedLogInToProceed, UserInterfaceConstants.DefaultSnackbarDuration);

        InvokeChangeScreenStateEvent(LoginScreenStates.Login);
    }

    private void GenerateQrCode(string secretCode)
    {
        // Uses the otpauth key URI form that authenticator apps read: a label of the issuer and
        // username, SHA1, six digits and a 30-second period.
        string text =
            $"otpauth://totp/sydeTo:{CurrentUsername}?secret={secretCode}&issuer=sydeTo&algorithm=SHA1&digits=6&period=30";

        MemoryStream img = new MemoryStream(_qrCodeService.GenerateQrCode(text));

        // GDI+ reads the Bitmap's stream for the Bitmap's whole lifetime, so the MemoryStream is
        // not disposed here; it holds only managed memory and goes with the Bitmap.
        QrCodeByteArray = new Bitmap(img);

    }
}
