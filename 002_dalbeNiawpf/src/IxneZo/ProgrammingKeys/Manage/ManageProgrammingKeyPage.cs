/*
 * WPF user control page whose constructor only builds its XAML-defined layout.
 */
namespace dalbeNia.wpf.IxneZo.ProgrammingKeys.Manage
{
    using System;
    using System.Windows.Controls;

    public partial class ManageProgrammingKeyPage : UserControl
    {
        [NonSerialized]
        internal string selectedUsername;
        public ManageProgrammingKeyPage()
        {
            // Loads the markup-defined elements, so named controls exist only after this call.
            InitializeComponent();
        }
    }
}
