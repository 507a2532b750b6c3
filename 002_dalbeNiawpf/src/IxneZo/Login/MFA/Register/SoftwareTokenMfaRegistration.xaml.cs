/*
 * Code-behind for the software-token MFA registration control; its constructor only loads the
 * XAML-defined layout.
 */
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Login.MFA.Register;

/// <summary>
/// Interaction logic for SoftwareTokenMfaRegistration.xaml
/// </summary>
internal partial class SoftwareTokenMfaRegistration : UserControl
{
    #region Constructors

    public SoftwareTokenMfaRegistration()
    {
        InitializeComponent();
    }

    #endregion Constructors
}
