/*
 * Login screen states and the region item contract.
 */
namespace dalbeNia.wpf.IxneZo.Login;

public enum LoginScreenStates
{
    Login,
    SignUp,
    SignUpConfirm,
    /// <summary>
    /// Explicit values leave gaps: 3 and 8 have no member, since SignUpConfirm is 2 and
    /// RegisterSoftwareTokenMfa is 7.
    /// </summary>
    CustomerSelection = 4,
    ResponseToChallenge,
    RegisterMfa,
    RegisterSoftwareTokenMfa,
    RegisterSmsMfa = 9,
    RegisterSmsMfaConfirm = 10,
    ForgotPassword,
    ConfirmForgotPassword,
    Bootstrapper
}

public interface IRegionItemViewModel
{
    JaldaTra.Application.CustomerSystem.CognitoEnvironment CognitoEnvironment { get; set; }
    string DisplayName { get; set; }
    string Name { get; set; }
}
