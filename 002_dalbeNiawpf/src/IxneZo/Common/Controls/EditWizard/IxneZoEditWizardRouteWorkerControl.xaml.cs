/*
 * Code-behind for a WPF user control. Its constructor only loads the content declared in the
 * matching XAML, and it has no other members.
 */
using dalbeNia.wpf.IxneZo.Common.Controls.FlowDocumentControl;
using SharpVectors.Converters;
using System.Windows;
using System.Windows.Controls;
using dalbeNia.wpf.IxneZo.Common.Controls.InlineText;
using JaldaTra.Application.Common.Wizards;
using System.Windows.Media.Animation;

namespace dalbeNia.wpf.IxneZo.Common.Controls.EditWizard
{
    /// <summary>
    /// Interaction logic for IxneZoEditWizardRouteWorkerControl.xaml
    /// </summary>
    public partial class IxneZoEditWizardRouteWorkerControl : UserControl
    {

        #region Ctors
        public IxneZoEditWizardRouteWorkerControl()
        {
            // This call builds the XAML-declared content and named elements. Any code added later
            // to the constructor must come after it.
            InitializeComponent();
        }
        #endregion
    }
}
