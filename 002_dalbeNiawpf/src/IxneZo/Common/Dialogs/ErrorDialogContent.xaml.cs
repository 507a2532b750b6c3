using System.Windows;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Common.Dialogs;
/// <summary>
/// Interaction logic for ErrorDialogContent.xaml
/// </summary>
public partial class ErrorDialogContent : UserControl
{
    /// <summary>
    /// Builds the control from its XAML; elements named in the markup stay null until this runs.
    /// </summary>
    public ErrorDialogContent()
    {
        InitializeComponent();
    }
}
