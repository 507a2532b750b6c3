/*
 * Resizes the relay lock wizard page's input fields whenever its width changes: wide pages size
 * the fields proportionally with a right gap, narrow pages use the half input width with no gap.
 */
using System.Windows;
using System.Windows.Controls;
using dalbeNia.wpf.IxneZo.Common.Controls;
using dalbeNia.wpf.IxneZo.Common.Controls.EditWizard;
 
namespace dalbeNia.wpf.IxneZo.Devices.Manage;
 
internal partial class RelayLock : WizardInputPage
{
    /// <summary>
    /// Width 880 gives 880 / 2.2 = 400 per field.
    /// </summary>
    private const double WidthDivider = 2.2;

    public RelayLock()
    {
        InitializeComponent();

        // Runs after InitializeComponent, since the named controls exist only then.
        RelayLockBorder.Width = RelayLockTextBox.Width + 20;
    }

    private void RelayLock_OnSizeChanged(object sender, SizeChangedEventArgs e)
    {
        // Height-only changes keep current sizes.
        if (!e.WidthChanged)
        {
            return;
        }

        var size = e.NewSize;
        if (size.Width >= FullWidthOfInputField)
        {
            PlacementCodeTextBox.Margin = new Thickness(0, 24, 24, 8);
            PlacementCodeTextBox.Width  = size.Width / WidthDivider;

            NameTextBox.Width = size.Width / WidthDivider;

            PremisesComboBox.Margin = new Thickness(0, 24, 24, 8);
            PremisesComboBox.Width  = size.Width / WidthDivider;

            UnlockDurationTextBox.Width = size.Width / WidthDivider;
        }
        else
        {
            // Widths subtract the current right margin before it is zeroed below, so the first
            // narrow resize after a wide one subtracts 24.
            PlacementCodeTextBox.Width = HalfWidthOfInputField - PlacementCodeTextBox.Margin.Right;
            NameTextBox.Width           = HalfWidthOfInputField - PlacementCodeTextBox.Margin.Right;
            PremisesComboBox.Width      = HalfWidthOfInputField - PremisesComboBox.Margin.Right;
            UnlockDurationTextBox.Width = HalfWidthOfInputField - PremisesComboBox.Margin.Right;
 
            PlacementCodeTextBox.Margin = new Thickness(0, 24, 0, 8);
            PremisesComboBox.Margin     = new Thickness(0, 24, 0, 8);
        }
    }
}
