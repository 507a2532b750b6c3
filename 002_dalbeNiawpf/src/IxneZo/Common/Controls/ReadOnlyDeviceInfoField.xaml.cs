/*
 * Code-behind for a user control with three nullable string dependency properties and a text box
 * named TextBox. Its load handler builds an 18-unit SVG info icon from an assembly resource and
 * adds it to the text box's adorner layer near the right edge, with TooltipText as the icon's
 * tooltip. A visibility handler then shows or collapses the whole adorner layer as the text box
 * becomes visible or hidden.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using dalbeNia.wpf.IxneZo.Common.Adorners;
using JaldaTra.Presentation;
using SharpVectors.Converters;

namespace dalbeNia.wpf.IxneZo.Common.Controls;

/// <summary>
/// Interaction logic for ReadOnlyDeviceInfoField.xaml.
/// </summary>
internal partial class ReadOnlyDeviceInfoField : UserControl
{
    /// <summary>
    /// Defaults to null, as do NameText and TooltipText, so each getter can return null.
    /// </summary>
    public static readonly DependencyProperty ReadOnlyTextProperty =
        DependencyProperty.Register(
            nameof(ReadOnlyText),
            typeof(string),
            typeof(ReadOnlyDeviceInfoField),
            new PropertyMetadata(null));

    public static readonly DependencyProperty TooltipTextProperty =
        DependencyProperty.Register(
            nameof(TooltipText),
            typeof(string),
            typeof(ReadOnlyDeviceInfoField),
            new PropertyMetadata(null));

    public static readonly DependencyProperty NameTextProperty =
        DependencyProperty.Register(
            nameof(NameText),
            typeof(string),
            typeof(ReadOnlyDeviceInfoField),
            new PropertyMetadata(null));

    public ReadOnlyDeviceInfoField()
    {
        InitializeComponent();
    }

    public string? ReadOnlyText
    {
        get => (string?)GetValue(ReadOnlyTextProperty);
        set => SetValue(ReadOnlyTextProperty, value);
    }

    public string? NameText
    {
        get => (string?)GetValue(NameTextProperty);
        set => SetValue(NameTextProperty, value);
    }

    public string? TooltipText
    {
        get => (string?)GetValue(TooltipTextProperty);
        set => SetValue(TooltipTextProperty, value);
    }

    /// <summary>
    /// Icon size in device-independent units, used for the viewbox and for placing the icon in the
    /// load handler.
    /// </summary>
    private const double IconHeightAndWidth = 18;

    /// <summary>
    /// Creates a new viewbox on each call. The path is relative to Resources/IxneZo in the
    /// dalbenia.wpf assembly.
    /// </summary>
    private static FrameworkElement LoadSvgFromResources(string resourcePath)
    {
        // For example, "Icons/info.svg" resolves to component/Resources/IxneZo/Icons/info.svg
        // inside the dalbenia.wpf assembly.
        var uri = new System.Uri($"pack://application:,,,/dalbenia.wpf;component/Resources/IxneZo/{resourcePath}", UriKind.Absolute);
        // Uniform stretch scales the SVG to fit the 18 by 18 box without changing its aspect
        // ratio.
        return new SvgViewbox
        {
            Source = uri,
            Width = IconHeightAndWidth,
            Height = IconHeightAndWidth,
            Stretch = Stretch.Uniform,
        };
    }

    private void FrameworkElement_OnLoaded(object sender, RoutedEventArgs e)
    {
        // The icon is built before the layer check, so it is dropped unused if no layer is found.
        var infoButtonSvg = LoadSvgFromResources("Icons/info.svg");
        var adornerLayer = AdornerLayer.GetAdornerLayer(TextBox);
        // With no adorner layer above the text box, the icon is not shown at all.
        if (adornerLayer is null)
        {
            return;
        }

        // Making the layer visible shows every adorner in it, including the icon added below.
        adornerLayer.Visibility = Visibility.Visible;
        // The margin is worked out once from the sizes at load time: a 200 by 30 text box gives
        // left 200 - 18 - 14 = 168 and top 15 - 9 = 6, so the icon is centred vertically with 14
        // units to its right.
        var infoIconAdorner = new SvgAdorner(TextBox, infoButtonSvg)
        {
            Margin = new Thickness(
                TextBox.ActualWidth - IconHeightAndWidth - 14,
                (TextBox.ActualHeight / 2.0d) - (IconHeightAndWidth / 2),
                0,
                0),
            ToolTip = TooltipText,
        };

        // The tooltip's show delay comes from the shared UserInterfaceConstants value, not the
        // system default.
        ToolTipService.SetInitialShowDelay(infoIconAdorner, UserInterfaceConstants.ToolTipInitialShowDelay);

        adornerLayer.Add(infoIconAdorner);
    }

    private void TextBox_OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        // Runs on every visibility change, in either direction, and matches the layer to the text box.
        var adornerLayer = AdornerLayer.GetAdornerLayer(TextBox);
        if (adornerLayer is null)
        {
            return;
        }

        // For IsVisible, NewValue is the new bool, so true shows the layer and false collapses it.
        adornerLayer.Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed;
    }
}
