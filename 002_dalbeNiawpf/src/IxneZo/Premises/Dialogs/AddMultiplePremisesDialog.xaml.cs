/*
 * Code-behind for a dialog control that loads its XAML content on construction and filters typed
 * text down to digits.
 */
using JaldaTra.Presentation;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Input;

namespace dalbeNia.wpf.IxneZo.Premises.Dialogs
{
    /// <summary>
    /// Interaction logic for AddMultiplePremisesDialog.xaml
    /// </summary>
    public partial class AddMultiplePremisesDialog : UserControl
    {
        public AddMultiplePremisesDialog()
        {
            InitializeComponent();
        }

        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex("[^0-9]+");
            // Handled set to true cancels the input, so "7" goes through while "a", "-" or "1a"
            // are dropped.
            e.Handled = regex.IsMatch(e.Text);
        }
    }
}
