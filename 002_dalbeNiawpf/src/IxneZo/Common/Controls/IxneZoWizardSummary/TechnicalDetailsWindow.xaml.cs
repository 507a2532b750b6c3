/*
 * Code-behind for a window whose constructor just loads its XAML-defined layout.
 */
using System.Windows;

namespace dalbeNia.wpf.IxneZo.Common.Controls.IxneZoWizardSummary;

public partial class TechnicalDetailsWindow : Window
{
    public TechnicalDetailsWindow() => this.InitializeComponent();
}
