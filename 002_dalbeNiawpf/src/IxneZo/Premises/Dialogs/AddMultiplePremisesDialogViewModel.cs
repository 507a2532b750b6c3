using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common.Mappers;
using dalbeNia.wpf.IxneZo.Common.ValidationAttributes;
using MaterialDesignThemes.Wpf;
using JaldaTra.Shared;

namespace dalbeNia.wpf.IxneZo.Premises.Dialogs;

/// <summary>
/// Dialog data for adding a number of premises of one type at once, named by a prefix and an
/// ordinal, optionally under a parent premise. Written for its caller
/// (PremiseStructurePageViewModel.AddMultiplePremises), which uses it but did not declare it; it
/// follows EditPremiseDialogViewModel.
/// </summary>
public partial class AddMultiplePremisesDialogViewModel : ObservableValidatorBase
{
    private readonly string _dialogHostIdentifier;

    public AddMultiplePremisesDialogViewModel(
        string dialogHostIdentifier,
        List<PremiseViewModel> parents,
        List<PremiseTypeViewModel> premiseTypes)
    {
        _dialogHostIdentifier = dialogHostIdentifier;
        Parents = parents.OrderBy(x => x.Name).ToObservableCollection();
        PremiseTypes = premiseTypes.OrderBy(x => x.Name).ToObservableCollection();
    }

    [ObservableProperty]
    private ObservableCollection<PremiseViewModel> _parents;

    [ObservableProperty]
    private PremiseViewModel? _selectedParent;

    [ObservableProperty]
    private ObservableCollection<PremiseTypeViewModel> _premiseTypes;

    [Required]
    [ObservableProperty]
    private PremiseTypeViewModel? _selectedPremiseType;

    [CustomRequired("Validation_Required", AllowEmptyStrings = false)]
    [RegexBasedInputValidation(RegexValidationType.Default)]
    [MaxLength(255)]
    [NotifyDataErrorInfo]
    [ObservableProperty]
    private string? _namePrefix;

    [Required]
    [Range(1, int.MaxValue)]
    [NotifyDataErrorInfo]
    [ObservableProperty]
    private int? _amount;

    [RelayCommand]
    private void TryAddPremises()
    {
        ValidateAll(true, false);

        if (HasErrors)
        {
            return;
        }

        // A true result means add; Cancel closes the host without it.
        DialogHost.Close(_dialogHostIdentifier, true);
    }
}
