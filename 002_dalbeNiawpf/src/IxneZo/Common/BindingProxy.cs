/*
 * Stores any object in the Data dependency property of a Freezable, so markup can bind a value
 * into it and read it back elsewhere; CreateInstanceCore supplies new instances for cloning.
 */
using System.Windows;

namespace dalbeNia.wpf.IxneZo.Common;

internal class BindingProxy : Freezable
{
    public static readonly DependencyProperty DataProperty =
        DependencyProperty.Register("Data", typeof(object), typeof(BindingProxy), new PropertyMetadata(null));

    public object Data
    {
        get => GetValue(DataProperty);
        set => SetValue(DataProperty, value);
    }

    protected override Freezable CreateInstanceCore()
    {
        return new BindingProxy();
    }
}
