/*
 * Code-behind for a WPF user control whose visual content is defined entirely in its XAML.
 */
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Users
{
    internal partial class UserRoleControl : UserControl
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public UserRoleControl()
        {
            // Builds the XAML-declared elements; without this call the control shows no content.
            InitializeComponent();
        }
    }
}
