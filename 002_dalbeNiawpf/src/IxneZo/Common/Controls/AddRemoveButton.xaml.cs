/*
 * A user control whose code-behind declares four bindable dependency properties and loads its
 * markup in the constructor. The properties are a caption, an add-or-remove flag, a command and
 * its parameter. Each CLR property is a thin wrapper over GetValue and SetValue. Values set
 * through bindings, styles or code therefore all land in the same dependency property store.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace dalbeNia.wpf.IxneZo.Common.Controls;

/// <summary>
/// Interaction logic for AddRemoveButton.xaml
/// </summary>
internal partial class AddRemoveButton : UserControl
{
    public AddRemoveButton()
    {
        // Must run first: it builds this control's element tree from its paired markup.
        InitializeComponent();
    }

    public static readonly DependencyProperty ButtonTextProperty
        = DependencyProperty.Register(
            nameof(ButtonText),
            typeof(string),
            typeof(AddRemoveButton),
            new PropertyMetadata(null));

    /// <summary>
    /// Keep these accessors free of extra logic. WPF bindings and styles call SetValue directly and
    /// never pass through them.
    /// </summary>
    public string ButtonText
    {
        get { return (string)GetValue(ButtonTextProperty); }
        set { SetValue(ButtonTextProperty, value); }
    }

    public static readonly DependencyProperty IsAddButtonProperty
        = DependencyProperty.Register(
            nameof(IsAddButton),
            typeof(bool),
            typeof(AddRemoveButton),
            new PropertyMetadata(false));

    public bool IsAddButton
    {
        get { return (bool)GetValue(IsAddButtonProperty); }
        set { SetValue(IsAddButtonProperty, value); }
    }

    public static readonly DependencyProperty CommandProperty
        = DependencyProperty.Register(
            nameof(Command),
            typeof(ICommand),
            typeof(AddRemoveButton),
            new PropertyMetadata(null));

    public ICommand Command
    {
        get { return (ICommand)GetValue(CommandProperty); }
        set { SetValue(CommandProperty, value); }
    }

    public static readonly DependencyProperty CommandParameterProperty
        = DependencyProperty.Register(
            nameof(CommandParameter),
            typeof(object),
            typeof(AddRemoveButton),
            new PropertyMetadata(null));

    /// <summary>
    /// Typed as object, so any value, including null, can be bound and handed on unchanged with the
    /// command.
    /// </summary>
    public object CommandParameter
    {
        get { return GetValue(CommandParameterProperty); }
        set { SetValue(CommandParameterProperty, value); }
    }
}
