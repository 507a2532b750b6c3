using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.IxneZo.Common.Controls;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.Controls.Wizard.ListControl;
using JaldaTra.Shared.Premises;
using System.Drawing;
using dalbeNia.wpf.IxneZo.Premises.Mappers;
using System.Diagnostics.CodeAnalysis;

namespace dalbeNia.wpf.IxneZo.Premises;

public partial class EditPremiseTypePageViewModel
    : ListControlPageViewModelBase
{
    [SuppressMessage("Major Code Smell", "S2387:Child classes should not use parent constructor properties inappropriately")]
    public EditPremiseTypePageViewModel(
        string name,
        PremiseIcon selectedPremiseIcon,
        List<IconButtonViewModel> iconButtons
    )
    {
        // Icon backing fields are set directly, so their change hooks don't run here; Icon is therefore
        // derived explicitly below. Name uses the property so the page title follows it.
        _selectedPremiseIcon = selectedPremiseIcon;
        _iconButtons = iconButtons;
        Name = name;
        Icon = selectedPremiseIcon.PremiseIconToFullSvgPath();
    }

    [ObservableProperty]
    public partial Brush? ButtonBackgroundColor { get; set; }

    public override void UpdatePrimaryLabel(string label)
    {
        // Uses the property so the page title and helper text follow the new label.
        Name = label;
    }
}
