using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Users;

/// <summary>
/// Interaction logic for SendSignupInvitation.xaml
/// </summary>
internal partial class SendSignupInvitation : UserControl
{
    /// <summary>
    /// Constructs a new instance of the
    /// <see cref="SendSignupInvitation">control</see>.
    /// </summary>
    public SendSignupInvitation()
    {
        // Loads the XAML markup and its named elements, so it must run before any code that uses
        // them.
        InitializeComponent();
    }
}
