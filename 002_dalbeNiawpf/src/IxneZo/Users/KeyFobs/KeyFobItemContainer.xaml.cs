using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Users.KeyFobs;

/// <summary>
/// Interaction logic for KeyFobItemContainer.xaml
/// </summary>
internal partial class KeyFobItemContainer : UserControl
{
    /// <summary>
    /// The constructor only loads the markup; no logic of its own.
    /// </summary>
    public KeyFobItemContainer()
    {
        InitializeComponent();
    }
}
