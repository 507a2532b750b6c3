/*
 * Code-behind for a WPF user control whose constructor only loads its XAML-defined layout.
 */
using System.Windows.Controls;
using dalbeNia.wpf.IxneZo.Common.Controls;

namespace dalbeNia.wpf.IxneZo.Users.Private;

public partial class EditUserPrivatePremises : UserControl
{
    public EditUserPrivatePremises() => InitializeComponent();
}
