/*
 * Code-behind for the signup confirmation view, limiting typed code entry to digits.
 */
using System.Text.RegularExpressions;
using System.Windows.Input;

namespace dalbeNia.wpf.IxneZo.Login.Signup;

internal partial class ConfirmSignup
{
    public ConfirmSignup()
    {
        InitializeComponent();
    }

    private void TextBoxConfirmationCode_PreviewTextInput(object sender, TextCompositionEventArgs e)
    {
        var regex = new Regex(@"^[0-9]+$");

        // Marking the event handled drops the input, so typed text with any non-digit never
        // reaches the box.
        e.Handled = !regex.IsMatch(e.Text);
    }
}
