// Code-behind of the release-note dialog written for this build (see VersionInfoDialog.xaml); GenericDialogHandler sets its DataContext.
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.VersionInfo;

public partial class VersionInfoDialog : UserControl
{
    public VersionInfoDialog()
    {
        InitializeComponent();
    }
}
