/*
 * Code-behind for the user basic information edit view, which keeps its two info text boxes sized
 * to the name wrap panel.
 */
using System.Windows;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Users;

/// <summary>
/// Interaction logic for EditUserBasicInformation.xaml
/// </summary>
internal partial class EditUserBasicInformation
{
    public EditUserBasicInformation()
    {
        InitializeComponent();
    }

    private void NameWrapPanel_OnSizeChanged(object sender, SizeChangedEventArgs e)
    {
        // Both boxes receive the panel's new width, so they always end up with the same width, for
        // example 664 each at 800.
        AdjustWidth(Info1TextBox, e.NewSize.Width);
        AdjustWidth(Info2TextBox, e.NewSize.Width);
    }
}
