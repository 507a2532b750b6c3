/*
 * Code-behind whose only work is loading the control's XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Common.Controls;

internal partial class ValidityPeriodContainer : UserControl
{
    public ValidityPeriodContainer()
    {
        InitializeComponent();
    }
}
