/*
 * Holds the code-behind of a dialog content control that shows a title, a plain message and an
 * optional styled message. Each value is a dependency property whose default is null, so XAML
 * bindings and styles can supply it.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using JaldaTra.Application.Services;

namespace dalbeNia.wpf.IxneZo.Common.Dialogs;

/// <summary>
/// InfoDialogContent
/// </summary>
internal partial class InfoDialogContent
{
    /// <summary>
    /// Message
    /// </summary>
    public static readonly DependencyProperty MessageProperty =
        DependencyProperty.Register(nameof(Message), typeof(string), typeof(InfoDialogContent),
            new PropertyMetadata(null));

    /// <summary>
    /// Title
    /// </summary>
    public static readonly DependencyProperty TitleProperty =
        DependencyProperty.Register(nameof(Title), typeof(string), typeof(InfoDialogContent), new PropertyMetadata(null));

    /// <summary>
    /// Styled Message
    /// </summary>
    public static readonly DependencyProperty StyledMessageProperty =
        DependencyProperty.Register(nameof(StyledMessage), typeof(IEnumerable<StyledInlineItem>),
            typeof(InfoDialogContent), new PropertyMetadata(null));

    /// <summary>
    /// Constructor
    /// </summary>
    public InfoDialogContent()
    {
        // Builds the element tree from the markup.
        InitializeComponent();
    }

    /// <summary>
    /// Message
    /// </summary>
    public string Message
    {
        get => (string)GetValue(MessageProperty);
        // Bindings and styles set the value through the property system without calling this
        // wrapper, so it should do nothing beyond SetValue.
        set => SetValue(MessageProperty, value);
    }

    /// <summary>
    /// Title
    /// </summary>
    public string Title
    {
        // Returns null until a value is set, because the registered default is null.
        get => (string)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }

    /// <summary>
    /// Styled Message
    /// </summary>
    public IEnumerable<StyledInlineItem> StyledMessage
    {
        // Null when nothing is set, so anything reading it must handle a missing styled message.
        get => (IEnumerable<StyledInlineItem>)GetValue(StyledMessageProperty);
        set => SetValue(StyledMessageProperty, value);
    }
}
