using System.Windows;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Keys.BlocklistGroups.NameDialog;

internal partial class EnterBlocklistGroupNameDialog : UserControl
{
    public EnterBlocklistGroupNameDialog()
    {
        // Bindings need an EnterBlocklistGroupNameViewModel as DataContext.
        InitializeComponent();
    }

    private void ClearButton_OnClick(object sender, RoutedEventArgs e)
    {
        NameTextBox.Clear();
    }
}
