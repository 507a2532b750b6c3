/*
 * View model for a wizard page that edits an existing user's basic details. Initialize loads the
 * user whose UserId was set beforehand, copies the stored values into the bound properties, and
 * records whether the first and last names were empty at load time. The name validators read those
 * flags, so in edit mode a name that was stored empty may stay empty. The change handlers keep the
 * helper texts in step with the current values. The debouncer created in the constructor belongs
 * to this instance and is released in Dispose.
 */
using System.Collections.Concurrent;
using System.ComponentModel.DataAnnotations;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.ValidationAttributes;
using JaldaTra.Application.Common;
using JaldaTra.Application.Users;
using JaldaTra.Domain.Users;
using JaldaTra.Presentation;
using JaldaTra.Shared;
using JaldaTra.Shared.Roles;
using JaldaTra.Shared.Users;
using ValidatableProperties = dalbeNia.wpf.Resources.ValidatableProperties;

namespace dalbeNia.wpf.IxneZo.Users;

public partial class EditUserBasicInformationViewModel : IxneZoWizardPageBase, IDisposable
{
    private readonly IUserRepository _userQueries;
    private readonly IDebouncer _debouncer;

    /// <summary>
    /// Besides the regex and length checks, an empty value is rejected unless
    /// IsEmptyFirstNameAllowed lets it through. LastName below follows the same rules.
    /// </summary>
    [ObservableProperty]
    [NotifyDataErrorInfo]
    [RegexBasedInputValidation(RegexValidationType.Default)]
    [CustomValidation(typeof(EditUserBasicInformationViewModel), nameof(IsEmptyFirstNameAllowed))]
    [StringLength(255)]
    public partial string FirstName { get; set; } = string.Empty;

    [ObservableProperty]
    [NotifyDataErrorInfo]
    [RegexBasedInputValidation(RegexValidationType.Default)]
    [CustomValidation(typeof(EditUserBasicInformationViewModel), nameof(IsEmptyLastNameAllowed))]
    [StringLength(255)]
    public partial string LastName { get; set; } = string.Empty;

    [ObservableProperty]
    [NotifyDataErrorInfo]
    [RegexBasedInputValidation(RegexValidationType.Email)]
    [StringLength(255)]
    [CustomRequired("Validation_Required")]
    public partial string Email { get; set; } = string.Empty;

    [ObservableProperty]
    [RegexBasedInputValidation(RegexValidationType.Default)]
    [StringLength(255)]
    public partial string Company { get; set; } = string.Empty;

    [ObservableProperty]
    [RegexBasedInputValidation(RegexValidationType.Default)]
    [StringLength(255)]
    public partial string Title { get; set; } = string.Empty;

    /// <summary>
    /// The Display attribute gives the validation messages a localized field name taken from the
    /// resources.
    /// </summary>
    [ObservableProperty]
    [NotifyDataErrorInfo]
    [CustomPhone]
    [StringLength(50)]
    [Display(ResourceType = typeof(ValidatableProperties), Name = nameof(PhoneNumber))]
    public partial string PhoneNumber { get; set; } = string.Empty;

    [ObservableProperty]
    [RegexBasedInputValidation(RegexValidationType.Default)]
    public partial string Info1 { get; set; } = string.Empty;

    [ObservableProperty]
    [RegexBasedInputValidation(RegexValidationType.Default)]
    public partial string Info2 { get; set; } = string.Empty;

    [ObservableProperty]
    [RegexBasedInputValidation(RegexValidationType.Default)]
    public partial string StreetAddress { get; set; } = string.Empty;

    [ObservableProperty]
    public partial bool IsEmailEnabled { get; set; } = true;

    [ObservableProperty]
    public partial string EmailInfoText { get; set; }

    [ObservableProperty]
    public partial string LastNameHelperText { get; set; }

    [ObservableProperty]
    public partial string FirstNameHelperText { get; set; }

    [ObservableProperty]
    public partial string EndDataOfEmploymentHintText { get; set; } = SharedStrings.EndDateOfEmployment;

    [ObservableProperty]
    public partial DateTime? EndDateOfEmployment { get; set; }

    public ICollection<Language> LanguageList { get; set; }

    [ObservableProperty]
    public partial Language Language { get; set; }

    [ObservableProperty]
    public partial string LanguageHintText { get; set; } = SharedStrings.Language;

    [ObservableProperty]
    public partial bool ShowAdditionalOptions { get; set; }

    [ObservableProperty]
    public partial string ToggleAdditionalOptionsButtonText { get; set; } = UsersStrings.ShowAdditionalOptions;
    public Guid? UserId { get; set; }
    public bool IsInvitedPreviously { get; set; }

    [ObservableProperty]
    public partial bool HasSharedRoles { get; set; }
    /// <summary>
    /// Set from the loaded user in Initialize and read by the static name validators through the
    /// validated instance.
    /// </summary>
    bool _initialFirstNameWasEmpty;
    bool _initialLastNameWasEmpty;

    /// <summary>
    /// CustomValidation needs a public static method, so the instance comes from
    /// validationContext.ObjectInstance. The cast throws if validation runs against any other type.
    /// </summary>
    public static ValidationResult? IsEmptyLastNameAllowed(string? name, ValidationContext validationContext)
    {
        var instance = (EditUserBasicInformationViewModel)validationContext.ObjectInstance;
        return IsEmptyNameAllowed(name, validationContext, instance._initialLastNameWasEmpty);
    }

    public static ValidationResult? IsEmptyFirstNameAllowed(string? name, ValidationContext validationContext)
    {
        var instance = (EditUserBasicInformationViewModel)validationContext.ObjectInstance;
        return IsEmptyNameAllowed(name, validationContext, instance._initialFirstNameWasEmpty);
    }

    static ValidationResult? IsEmptyNameAllowed(
        string? name,
        ValidationContext validationContext,
        bool initialValueWasEmpty
    )
    {
        // Worked cases: in edit mode with a name stored empty, any value passes, including "".
        // Otherwise "" or null gives the Required error. Any non-empty name passes.
        switch ((IsNullOrEmpty: string.IsNullOrEmpty(name), validationContext.ObjectInstance))
        {
            case (_, EditUserBasicInformationViewModel { IsEditMode: true } ) when initialValueWasEmpty:
                return ValidationResult.Success;
            case (true, _):
                return new ValidationResult(CommonStrings.Required);
            default:
                return ValidationResult.Success;
        }
    }

    public override async Task Initialize()
    {
        if (IsInitialized)
        {
            return;
        }

        // The user can only be loaded by id, so a missing id is a caller error and is raised
        // before any repository call.
        if (UserId == null)
        {
            throw new ArgumentException("UserId needs to be set initialized before calling Initialize");
        }

        var userData = await _userQueries.GetUserById(UserId.Value);

        // True when at least one of the user's roles has the shared-access kind.
        HasSharedRoles = userData.Roles.Any(r => r.RoleKind == RoleType.SharedAccess);

        FirstName = userData.FirstName;
        LastName = userData.LastName;
        _initialLastNameWasEmpty = string.IsNullOrEmpty(userData.LastName);
        _initialFirstNameWasEmpty = string.IsNullOrEmpty(userData.FirstName);
        Email = userData.Email;
        // An end date that is null or unparsable in the current culture gives a null date rather than
        // an exception.
        DateTime? endDateOfEmployment = DateTime.TryParse(userData.EmploymentEndDate, out var result) ? result : null;

        // Matches the stored code ignoring case, so "EN" selects "en". With no match it falls back
        // to the first language. SingleOrDefault throws if two entries match the same code, and
        // First throws on an empty list.
        var selectedLanguage =
            LanguageList.SingleOrDefault(l =>
                string.Compare(l.LanguageCode, userData.Language, StringComparison.InvariantCultureIgnoreCase) == 0)
            ?? LanguageList.First();

        Language = selectedLanguage;
        Company = userData.Company;
        Title = userData.Title;
        Info1 = userData.Info1;
        Info2 = userData.Info2;
        EndDateOfEmployment = endDateOfEmployment;

        // Only users still in the Created state keep an editable email and required hints. For any
        // other state, the email field is locked and its info text is cleared.
        if (userData.State == UserState.Created)
        {
            EmailInfoText = UsersStrings.EmailInfoText;
            LastNameHelperText = CommonStrings.Required;
            FirstNameHelperText = CommonStrings.Required;
        }
        else
        {
            EmailInfoText = string.Empty;
            IsEmailEnabled = false;
        }

        // Kept as a plain property and not an observable one, so the UI is not notified when it
        // changes.
        IsInvitedPreviously = UserInvitationHelper.IsUserInvited(userData.State);
        PhoneNumber = userData.PhoneNumber;
        UserGuide = UserInterfaceConstants.UserEditWizardUserGuide;

        // Marked before the base call, so a second call returns at the guard without reloading.
        IsInitialized = true;

        await base.Initialize();
    }

    /// <summary>
    /// The constructor sets the defaults used before any user is loaded: the first language,
    /// required hints, and the add-wizard guide. Initialize replaces the guide with the edit-wizard
    /// one.
    /// </summary>
    public EditUserBasicInformationViewModel(
        IUserRepository userQueries,
        IDebouncerFactory debouncerFactory,
        ILanguageCatalog languageService
    )
    {
        _debouncer = debouncerFactory.Create();
        LanguageList = languageService.GetLanguages();
        // Throws if the catalog returns no languages.
        Language = LanguageList.First();
        PageTitle = SharedStrings.BasicInformation;
        _userQueries = userQueries;
        EmailInfoText = CommonStrings.Required;
        LastNameHelperText = CommonStrings.Required;
        FirstNameHelperText = CommonStrings.Required;
        UserGuide = UserInterfaceConstants.UserAddWizardUserGuide;
    }

    /// <summary>
    /// Called by the generated Email setter. An empty address shows the required hint, and any
    /// other value shows the email info text.
    /// </summary>
    partial void OnEmailChanged(string value)
    {
        EmailInfoText = string.IsNullOrEmpty(value) ? CommonStrings.Required : UsersStrings.EmailInfoText;
    }

    partial void OnFirstNameChanged(string value)
    {
        // Clears the hint as soon as any character is entered and restores it when the field is
        // emptied again. LastName below follows the same rules.
        FirstNameHelperText = string.IsNullOrEmpty(value) ? CommonStrings.Required : string.Empty;
    }

    partial void OnLastNameChanged(string value)
    {
        LastNameHelperText = string.IsNullOrEmpty(value) ? CommonStrings.Required : string.Empty;
    }

    /// <summary>
    /// The generated command flips the panel's visibility. It also swaps the button label so the
    /// label always names the opposite action.
    /// </summary>
    [RelayCommand]
    void ToggleAdditionalOptions()
    {
        if (ShowAdditionalOptions)
        {
            ShowAdditionalOptions = false;
            ToggleAdditionalOptionsButtonText = UsersStrings.ShowAdditionalOptions;
        }
        else
        {
            ShowAdditionalOptions = true;
            ToggleAdditionalOptionsButtonText = UsersStrings.HideAdditionalOptions;
        }
    }

    /// <summary>
    /// Only managed disposal takes place. The debouncer is released when called with true, and
    /// nothing is done on the finalizer path.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            _debouncer.Dispose();
        }
    }

    /// <summary>
    /// Suppresses finalization after disposing, following the standard dispose pattern.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
