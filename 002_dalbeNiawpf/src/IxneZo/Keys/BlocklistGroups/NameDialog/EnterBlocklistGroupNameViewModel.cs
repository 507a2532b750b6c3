/*
 * View model for a dialog that asks for a blocklist group name, for either adding a new group or
 * renaming one. Existing names are copied into a static list, and a static validator checks
 * against it. DoneClicked closes the wizard dialog with the name only after validation passes.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MaterialDesignThemes.Wpf;
using JaldaTra.Application.Common.Wizards;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.ValidationAttributes;
using JaldaTra.Presentation;

namespace dalbeNia.wpf.IxneZo.Keys.BlocklistGroups.NameDialog;

public partial class EnterBlocklistGroupNameViewModel : ObservableValidatorBase
{
    /// <summary>
    /// Static because the CustomValidation method must be static; all instances share it, so the
    /// most recently constructed dialog's names apply.
    /// </summary>
    private static readonly List<string> CurrentNames = new List<string>();

    [ObservableProperty]
    private string _title = EnterBlocklistGroupNameDialogStrings.AddKeyBlockingGroup;

    /// <summary>
    /// NotifyDataErrorInfo makes the generated setter run these validators on each change of Name.
    /// </summary>
    [ObservableProperty]
    [StringLength(255)]
    [CustomRequired(null!)]
    [RegexBasedInputValidation(RegexValidationType.Default)]
    [CustomValidation(typeof(EnterBlocklistGroupNameViewModel), nameof(NameIsUnique))]
    [NotifyDataErrorInfo]
    private string _name = string.Empty;
    
    [ObservableProperty]
    private string _nameHelperText = CommonStrings.Required;

    [ObservableProperty]
    private bool _isRename;

    [ObservableProperty]
    private ActionItem _description;

    [ObservableProperty]
    private bool _showClearButton;

    public EnterBlocklistGroupNameViewModel(string? blocklistGroupName, int? amountOfDevices, List<string> currentNames)
    {
        // Cleared first so names from an earlier dialog do not linger.
        CurrentNames.Clear();
        CurrentNames.AddRange(currentNames);

        // Runs after the list is filled, because setting Name triggers the uniqueness check
        // against it.
        if (blocklistGroupName != null)
        {
            Name = blocklistGroupName;
            IsRename = true;
            Title = EnterBlocklistGroupNameDialogStrings.RenameKeyBlockingGroup;
        }

        // For example, 3 is formatted into the description text; null leaves Description unset.
        if (amountOfDevices != null)
        {
            Description = new ActionItem
            {
                Text = string.Format(EnterBlocklistGroupNameDialogStrings.BlockingGroupDescription, amountOfDevices),
                Type = ActionItemIconType.None
            };
        }

        ShowClearButton = true;
    }

    public static ValidationResult? NameIsUnique(string value)
    {
        // Uses default string equality, so "Lab" does not match "lab".
        if(CurrentNames.Contains(value))
        {  
            return new ValidationResult(EnterBlocklistGroupNameDialogStrings.AlreadyInUse);
        }
        
        return ValidationResult.Success;
    }

    [RelayCommand]
    public void DoneClicked()
    {
        // Keeps the dialog open when any validation fails.
        if (!ValidateAll())
        {
            return;
        }

        // The entered name becomes the dialog's result.
        DialogHost.Close(UserInterfaceConstants.WizardDialog, Name);
    }
}
