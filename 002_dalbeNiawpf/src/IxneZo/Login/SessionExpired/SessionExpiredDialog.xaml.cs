using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace dalbeNia.wpf.IxneZo.Login.SessionExpired;

/// <summary>
/// Interaction logic for SessionExpiredDialog.xaml
/// </summary>
public partial class SessionExpiredDialog : UserControl
{
    /// <summary>
    /// InitializeComponent builds the XAML tree; PasswordSnackBar stays null until then.
    /// </summary>
    public SessionExpiredDialog()
        => InitializeComponent();

}
