/*
 * Backs a dialog for adding or editing a premise. The constructor seeds the name, the chosen type
 * and an alphabetically sorted list of types, and picks the title and page state from isEditing.
 * Saving validates every property and closes the dialog host only when no errors remain.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.Mappers;
using dalbeNia.wpf.IxneZo.Common.ValidationAttributes;
using MaterialDesignThemes.Wpf;
using JaldaTra.Shared;

namespace dalbeNia.wpf.IxneZo.Premises.Dialogs;

public partial class EditPremiseDialogViewModel : ObservableValidatorBase
{
    private readonly string _dialogHostIdentifier;

    public EditPremiseDialogViewModel(
        string dialogHostIdentifier,
        string premiseName,
        PremiseTypeViewModel selectedPremiseType,
        List<PremiseTypeViewModel> premiseTypes,
        bool isEditing)
    {
        SelectedPremiseType = selectedPremiseType;
        _dialogHostIdentifier = dialogHostIdentifier;
        PremiseName = premiseName;
        // The types are sorted by Name into a new collection, so the caller's list keeps its
        // order.
        PremiseTypes = premiseTypes.OrderBy(x => x.Name).ToObservableCollection();
        DialogTitle = isEditing ? CommonStrings.EditPremises : SharedStrings.AddPremises;
        PageState = isEditing
            ? IxneZoControlPageState.Edit
            : IxneZoControlPageState.Create;
    }

    [ObservableProperty]
    private string _premiseNameHelperText;

    [ObservableProperty]
    private string _dialogTitle;

    [ObservableProperty]
    private bool _isEditing;

    [ObservableProperty]
    private ObservableCollection<PremiseTypeViewModel> _premiseTypes;

    [Required]
    [ObservableProperty]
    private PremiseTypeViewModel _selectedPremiseType;

    [CustomRequired("Validation_Required", AllowEmptyStrings = false)]
    [RegexBasedInputValidation(RegexValidationType.Default)]
    [MaxLength(255)]
    [NotifyDataErrorInfo]
    [ObservableProperty]
    private string _premiseName;

    [RelayCommand]
    private void TrySavePremise()
    {
        ValidateAll(true, false);

        // Returning here leaves the dialog open, so the user can see and correct the reported
        // errors.
        if (HasErrors)
        {
            return;
        }

        // The true result tells whoever opened this host that the user chose to save.
        DialogHost.Close(_dialogHostIdentifier, true);
    }

    /// <summary>
    /// The Required hint shows only when the name is empty and HasErrors is false. In every other
    /// case the hint is cleared.
    /// </summary>
    partial void OnPremiseNameChanged(string value) => PremiseNameHelperText = string.IsNullOrEmpty(value) && !HasErrors
        ? CommonStrings.Required
        : string.Empty;
}
