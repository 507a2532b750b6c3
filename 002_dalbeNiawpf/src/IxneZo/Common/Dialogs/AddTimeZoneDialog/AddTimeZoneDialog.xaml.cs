using System.Windows;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Common.Dialogs.AddTimeZoneDialog;

/// <summary>
/// Interaction logic for AddTimeZoneDialog.xaml
/// </summary>
public partial class AddTimeZoneDialog : UserControl
{
    public AddTimeZoneDialog()
    {
        // Loads the XAML markup, which creates the CancelButton and PrimaryButton fields.
        InitializeComponent();
    }
}
