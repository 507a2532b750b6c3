using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Login.ForgotPassword
{
    /// <summary>
    /// Interaction logic for ForgotPassword.xaml
    /// </summary>
    internal partial class ForgotPassword : UserControl
    {
        public ForgotPassword()
        {
            // Creates the XAML-declared controls; named fields stay null until this runs.
            InitializeComponent();
        }
    }
}
