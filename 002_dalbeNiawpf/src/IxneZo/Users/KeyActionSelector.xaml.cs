/*
 * Code-behind for a user control that only loads its XAML content.
 */
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Users;

internal partial class KeyActionSelector : UserControl
{
    public KeyActionSelector()
    {
        InitializeComponent();
    }
}
