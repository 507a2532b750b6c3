/*
 * Code-behind for a WPF page in which any key press turns off click-to-create in the page's node
 * editor view model.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace dalbeNia.wpf.IxneZo.Premises;

public partial class PremiseStructurePage : UserControl
{
    public PremiseStructurePage()
    {
        InitializeComponent();
    }

    private void PremiseStructurePage_OnPreviewKeyDown(object sender, KeyEventArgs e)
    {
        // With any other DataContext, including null, the key press changes nothing.
        if (DataContext is not PremiseStructurePageViewModel viewModel)
            return;

        viewModel.PremiseNodeEditorViewModel.IsCreateOnClickEnabled = false;
    }
}
