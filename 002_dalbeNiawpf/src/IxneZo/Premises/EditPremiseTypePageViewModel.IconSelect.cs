/*
 * Drives the name field and icon picker of the premise-type edit page. Editing Name also sets the
 * page title and a required-field hint, and choosing an icon refreshes the displayed Icon path
 * through the selected-icon change hook. The commands show or hide the selector, and picking an
 * icon also closes it.
 */
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.ValidationAttributes;
using dalbeNia.wpf.IxneZo.Premises.Mappers;
using JaldaTra.Shared.Premises;
using dalbeNia.wpf.IxneZo.Common.Controls;

namespace dalbeNia.wpf.IxneZo.Premises;

public partial class EditPremiseTypePageViewModel
{
    [ObservableProperty]
    public partial bool IsIconSelectorVisible { get; set; }

    [ObservableProperty]
    [CustomRequired("Validation_Required")]
    private string _name;

    partial void OnNameChanged(string value)
    {
        PageTitle = value;
        // A null or empty name shows the required text; a name of only spaces clears the hint.
        NameHelperText = string.IsNullOrEmpty(value)
            ? CommonStrings.Required
            : string.Empty;
    }

    [ObservableProperty]
    public partial string? NameHelperText { get; set; }

    [ObservableProperty]
    private PremiseIcon _selectedPremiseIcon;

    partial void OnSelectedPremiseIconChanged(PremiseIcon value)
    {
        // This runs only when the generated setter changes the value, so assigning the backing
        // field directly skips it.
        Icon = value.PremiseIconToFullSvgPath();
    }

    [ObservableProperty]
    [SuppressMessage("Blocker Code Smell", "S3459:Unassigned members should be removed")]
    private List<IconButtonViewModel> _iconButtons;

    [ObservableProperty]
    public partial string IconSelectorHeader { get; set; } = PremiseStrings.IconSelectorHeader;

    [RelayCommand]
    private void OpenIconSelector()
    {
        IsIconSelectorVisible = true;
    }

    [RelayCommand]
    private void CloseIconSelector()
    {
        IsIconSelectorVisible = false;
    }

    [RelayCommand]
    private void IconSelect(PremiseIcon icon)
    {
        // Assigning through the property fires the change hook, which updates Icon before the
        // selector closes.
        SelectedPremiseIcon = icon;
        IsIconSelectorVisible = false;
    }
}
