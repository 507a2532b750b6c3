/*
 * Tracks which password rules the typed password still fails and supplies a localized label for
 * each rule. The constructor starts the list with every rule, so all of them show as unmet before
 * anything is typed. Each password change validates the value through the secure-string helper,
 * replaces the list, and stores the password on the base class. UpdateLocalization reloads every
 * label when the language changes.
 */
using System.Collections.Generic;
using System.Security;
using CommunityToolkit.Mvvm.ComponentModel;
using MaterialDesignThemes.Wpf;
using JaldaTra.Application.Common.SecureString;
using JaldaTra.Domain.Security;
using JaldaTra.Presentation;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Login.Common;

namespace dalbeNia.wpf.IxneZo.Login.PasswordRequirements;

public partial class PasswordRequirementsViewModel : LoginObservableValidatorBase
{
    /// <summary>
    /// Holds the rules the current password still fails. Each change assigns a new list rather than
    /// editing this one, so the view is told about the change.
    /// </summary>
    [ObservableProperty] private List<PasswordRequirementErrors> _passwordRequirements;

    [ObservableProperty] private string _passwordRequirementsInfoText;


    [ObservableProperty] private string _passwordRequirementsMinCharactersText;

    [ObservableProperty] private string _passwordRequirementsLowerCaseText;

    [ObservableProperty] private string _passwordRequirementsUpperCaseText;

    [ObservableProperty] private string _passwordRequirementsSpecialCharactersText;

    [ObservableProperty] private string _passwordRequirementsNumberText;

    [ObservableProperty] private string _passwordContainsInvalidCharactersText;

    private readonly ISecureStringHelper _secureStringHelper;
    
    public PasswordRequirementsViewModel(ISecureStringHelper secureStringHelper, 
        ICognitoAuthService authenticationProvider,
        IMessageService messageService,
        ISharedLoginDataService sharedLoginDataService,
        ISnackbarMessageQueue snackbarMessageQueue, 
        IDispatcherHelper dispatcherHelper,
        ILocalizationService localizationService) : base(authenticationProvider, messageService, sharedLoginDataService, snackbarMessageQueue, dispatcherHelper, localizationService)
    {
        // Lists all five rules, so an empty password field shows every requirement as unmet.
        _passwordRequirements = [
            PasswordRequirementErrors.TooShort,
            PasswordRequirementErrors.NoLowercase,
            PasswordRequirementErrors.NoUppercase,
            PasswordRequirementErrors.NoSpecialCharacter,
            PasswordRequirementErrors.NoDigit
        ];
        
        // These are set through the backing fields, so no property-change notifications fire
        // during construction.
        _passwordRequirementsInfoText = LoginStrings.PasswordRequirementsInfo;
        _passwordRequirementsMinCharactersText = LoginStrings.PasswordRequirements_minCharacters;
        _passwordRequirementsLowerCaseText = LoginStrings.PasswordRequirements_lowerCase;
        _passwordRequirementsUpperCaseText = LoginStrings.PasswordRequirements_upperCase;
        _passwordRequirementsSpecialCharactersText = LoginStrings.PasswordRequirements_specialCharacter;
        _passwordRequirementsNumberText = LoginStrings.PasswordRequirements_number;
        _passwordContainsInvalidCharactersText = LoginStrings.PasswordRequirements_ValidSpecialCharacter;
        
        _secureStringHelper = secureStringHelper;
    }

    private ISecureStringHelper SecureStringHelper => _secureStringHelper;
    
    /// <summary>
    /// Sets each label through its property so the bound view updates, then lets the base class
    /// refresh its own text.
    /// </summary>
    public override void UpdateLocalization()
    {
        PasswordRequirementsInfoText = LoginStrings.PasswordRequirementsInfo;
        PasswordRequirementsMinCharactersText = LoginStrings.PasswordRequirements_minCharacters;
        PasswordRequirementsLowerCaseText = LoginStrings.PasswordRequirements_lowerCase;
        PasswordRequirementsUpperCaseText = LoginStrings.PasswordRequirements_upperCase;
        PasswordRequirementsSpecialCharactersText = LoginStrings.PasswordRequirements_specialCharacter;
        PasswordRequirementsNumberText = LoginStrings.PasswordRequirements_number;
        PasswordContainsInvalidCharactersText = LoginStrings.PasswordRequirements_ValidSpecialCharacter;
        base.UpdateLocalization();
    }
    
    /// <summary>
    /// A null value is ignored and leaves both the rule list and the stored password as they were.
    /// </summary>
    public void OnPasswordRequirementsPasswordChanged(SecureString value)
    {
        if (value is null) return;
        // The result is the set of rules this value still breaks, and it replaces the whole list.
        PasswordRequirements = SecureStringHelper.ValidatePassword(value);
        Password = value;
    }
}
