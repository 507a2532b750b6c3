using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Common.Dialogs.BlockKeyDialog;

/// <summary>
/// Logika interakcji dla klasy BlockKeyDialog.xaml
/// </summary>
[ExcludeFromCodeCoverage]
internal partial class BlockKeyDialog : UserControl
{
    /// <summary>
    /// Only loads the XAML markup; this code-behind holds no logic.
    /// </summary>
    public BlockKeyDialog()
    {
        InitializeComponent();
    }
}
