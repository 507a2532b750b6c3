using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Common.Controls.OverflowButtonBar;

public partial class OverflowButtonBarControl : UserControl
{
}
