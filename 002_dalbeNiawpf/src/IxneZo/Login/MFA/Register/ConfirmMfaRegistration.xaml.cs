/*
 * A WPF user control whose constructor only loads its XAML-declared layout.
 */
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Login.MFA.Register;

internal partial class ConfirmMfaRegistration : UserControl
{
    public ConfirmMfaRegistration()
    {
        InitializeComponent();
    }
}
