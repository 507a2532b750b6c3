/*
 * WPF user control that loads its XAML layout and holds an optional title.
 */
using System.Windows;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Devices.Program;

/// <summary>
///     Interaction logic for SelectStatePage.xaml
/// </summary>
public partial class SelectStatePage : UserControl
{
    [NonSerialized] internal string? title;

    public SelectStatePage()
    {
        // Builds the XAML-defined child controls; must run before they are used.
        InitializeComponent();
    }
}
