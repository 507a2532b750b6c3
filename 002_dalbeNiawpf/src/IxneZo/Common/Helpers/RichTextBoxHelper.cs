using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace dalbeNia.wpf.IxneZo.Common.Helpers;

/// <summary>
/// Provides WPF-friendly helpers for building selectable RichTextBox / FlowDocument content.
/// </summary>
public static class RichTextBoxHelper
{
    /// <summary>
    /// Font size used for compact status and header badges.
    /// </summary>
    private const int BorderTextBlockFontSize = 11;

    /// <summary>
    /// Font size used for titles inside a FlowDocument.
    /// </summary>
    private const int TitleFontSize = 16;

    /// <summary>
    /// Attached DependencyProperty that allows binding a FlowDocument to a RichTextBox.
    /// </summary>
    public static readonly DependencyProperty DocumentProperty =
        DependencyProperty.RegisterAttached(
            "Document",
            typeof(FlowDocument),
            typeof(RichTextBoxHelper),
            new PropertyMetadata(null, OnDocumentChanged));

    /// <summary>
    /// Gets the FlowDocument attached to the specified dependency object.
    /// </summary>
    /// <param name="obj">The dependency object that exposes the attached property.</param>
    /// <returns>The current FlowDocument value.</returns>
    public static FlowDocument GetDocument(DependencyObject obj)
    {
        return (FlowDocument)obj.GetValue(DocumentProperty);
    }

    /// <summary>
    /// Sets the FlowDocument on the specified dependency object.
    /// </summary>
    /// <param name="obj">The dependency object that exposes the attached property.</param>
    /// <param name="value">The FlowDocument that should be assigned.</param>
    public static void SetDocument(DependencyObject obj, FlowDocument value)
    {
        obj.SetValue(DocumentProperty, value);
    }

    /// <summary>
    /// Creates a normal property paragraph where the label is styled with the shared "on surface" brush.
    /// The value is bold.
    /// </summary>
    /// <param name="label">The property label, for example "Serial:".</param>
    /// <param name="value">The property value, for example a device serial number.</param>
    /// <returns>A paragraph containing the styled label and value.</returns>
    public static Paragraph CreatePropertyParagraph(string label, string value)
    {
        Paragraph paragraph = new Paragraph();

        // Label, space, then value, so "Serial:" and "X1" read as "Serial: X1". Only the value is
        // bold.
        paragraph.Inlines.Add(CreateLabelRun(label));
        paragraph.Inlines.Add(CreateLabelRun(" "));
        paragraph.Inlines.Add(CreateBoldRun(value));

        return paragraph;
    }

    /// <summary>
    /// Creates a non-bold label run that uses the shared "on surface" brush.
    /// </summary>
    /// <param name="text">The label text.</param>
    /// <returns>A run carrying the shared on-surface foreground.</returns>
    public static Run CreateLabelRun(string text)
    {
        // With no running Application, or with the key missing from the resources, this brush is
        // null. The run then falls back to the inherited foreground.
        Brush foregroundBrush = Application.Current?.Resources["OnSurfaceBrush"] as Brush;

        return new Run(text)
        {
            Foreground = foregroundBrush
        };
    }

    /// <summary>
    /// Creates a bold run that uses the shared "on surface" brush by default.
    /// </summary>
    /// <param name="text">The run text.</param>
    /// <param name="foreground">An optional explicit foreground brush.</param>
    /// <returns>A bold run.</returns>
    public static Run CreateBoldRun(string text, Brush foreground = null)
    {
        return new Run(text)
        {
            FontWeight = FontWeights.Bold,
            Foreground = foreground ?? Application.Current?.Resources["OnSurfaceBrush"] as Brush
        };
    }

    /// <summary>
    /// Creates a selectable, section-style label using the shared surface text brush.
    /// The leading indentation is embedded directly into the Run to keep the full path selectable.
    /// </summary>
    /// <param name="text">The section label, for example "BASE UNITS:".</param>
    /// <param name="indentLevel">Indentation multiplier. 1 = 8 spaces, 2 = 16 spaces.</param>
    /// <returns>A run that can be highlighted across the complete section label.</returns>
    public static Run CreateSelectableBulletItemRun(string text, int indentLevel = 1)
    {
        var foregroundBrush = Application.Current?.Resources["OnSurfaceBrush"] as Brush;
        // An indent level of 2 gives 16 spaces and 0 gives none. A negative level makes the string
        // constructor throw.
        var indentText = new string(' ', indentLevel * 8);

        return new Run($"{indentText}{text}")
        {
            FontWeight = FontWeights.Bold,
            Foreground = foregroundBrush
        };
    }

    /// <summary>
    /// Creates a selectable aligned version line.
    /// </summary>
    /// <param name="versionLabel">Version type label, for example "GIT:" or "DEV:".</param>
    /// <param name="versionNumber">Version number content, for example "1.8.1.1".</param>
    /// <param name="warningTexts">Optional parsed warning labels appended as a selectable warning indicator.</param>
    /// <param name="indentLevel">Indentation multiplier. 1 = 8 spaces, 2 = 16 spaces.</param>
    /// <returns>A span that can be highlighted across the complete version line.</returns>
    public static Span CreateSelectableAlignedVersionLine(
        string versionLabel,
        string versionNumber,
        List<string> warningTexts = null,
        int indentLevel = 1)
    {
        var indentText = new string(' ', indentLevel * 8);
        var foregroundBrush = Application.Current?.Resources["OnSurfaceBrush"] as Brush;

        var lineSpan = new Span();
        lineSpan.Inlines.Add(new Run($"{indentText}{versionLabel} ")
        {
            Foreground = foregroundBrush
        });

        lineSpan.Inlines.Add(new Run(versionNumber)
        {
            FontWeight = FontWeights.Bold,
            Foreground = foregroundBrush
        });

        // A null or empty list adds neither the separating space nor the indicator, so the line
        // ends right after the version number.
        if (warningTexts is { Count: > 0 })
        {
            lineSpan.Inlines.Add(new Run(" ")
            {
                Foreground = foregroundBrush
            });

            lineSpan.Inlines.Add(CreateSelectableWarningIndicator(warningTexts));
        }

        return lineSpan;
    }

    /// <summary>
    /// Creates a normal selectable title run with bold text.
    /// </summary>
    /// <param name="text">The title text.</param>
    /// <param name="foreground">An optional explicit foreground brush.</param>
    /// <returns>A bold title run.</returns>
    private static Run CreateTitleRun(string text, Brush foreground = null)
    {
        return new Run(text)
        {
            FontWeight = FontWeights.Bold,
            FontSize = TitleFontSize,
            Foreground = foreground ?? Application.Current?.Resources["OnSurfaceBrush"] as Brush
        };
    }

    /// <summary>
    /// Creates a title paragraph with module-defined margin.
    /// </summary>
    /// <param name="text">The title text.</param>
    /// <param name="margin">Optional paragraph margin.</param>
    /// <param name="foreground">Optional explicit foreground brush.</param>
    /// <returns>A paragraph containing a bold title run.</returns>
    public static Paragraph CreateTitleParagraph(
        string text,
        Thickness? margin = null,
        Brush foreground = null)
    {
        var paragraph = new Paragraph();
        paragraph.Inlines.Add(CreateTitleRun(text, foreground));
        // The default margin leaves 12 above and 4 below, so the title sits closer to the content
        // it introduces.
        paragraph.Margin = margin ?? new Thickness(0, 12, 0, 4);
        return paragraph;
    }

    /// <summary>
    /// Creates a selectable aligned status line.
    /// </summary>
    /// <param name="statusLabel">Status sentence start, for example "CONNECTION STATUS IS".</param>
    /// <param name="statusValue">Status value text, for example "Online".</param>
    /// <param name="isOnline">Specifies whether the status is online or offline.</param>
    /// <param name="onlineText">Text shown when the status is online.</param>
    /// <param name="offlineText">Text shown when the status is offline.</param>
    /// <returns>A span that can be highlighted across the complete status line.</returns>
    public static Span CreateSelectableAlignedStatusLine(
        string statusLabel,
        string statusValue,
        bool isOnline,
        string onlineText,
        string offlineText)
    {
        var foregroundBrush = Application.Current?.Resources["OnSurfaceBrush"] as Brush;

        var lineContainer = new Span();
        lineContainer.Inlines.Add(new Run($"{statusLabel} ")
        {
            Foreground = foregroundBrush
        });

        lineContainer.Inlines.Add(new Run(statusValue)
        {
            FontWeight = FontWeights.Bold,
            Foreground = foregroundBrush
        });

        // The space uses the same foreground as the label, so selecting and copying the whole line
        // keeps the gap between value and badge.
        lineContainer.Inlines.Add(new Run(" ")
        {
            Foreground = foregroundBrush
        });

        lineContainer.Inlines.Add(CreateSelectableStatusIndicator(isOnline, onlineText, offlineText));
        return lineContainer;
    }

    /// <summary>
    /// Creates a selectable border-style header run that spans across a complete paragraph.
    /// This uses inverse surface brushes.
    /// </summary>
    /// <param name="text">The header text.</param>
    /// <param name="margin">Optional paragraph margin.</param>
    /// <returns>A paragraph containing a selectable bordered header.</returns>
    public static Paragraph CreateSelectableBorderedHeaderParagraph(
        string text,
        Thickness? margin = null)
    {
        var paragraph = new Paragraph();
        paragraph.Inlines.Add(CreateSelectableBorderedHeader(text));
        // The header uses the same default margin as titles, so both kinds of heading space out
        // alike.
        paragraph.Margin = margin ?? new Thickness(0, 12, 0, 4);
        return paragraph;
    }

    /// <summary>
    /// Creates a selectable warning text indicator for the version line.
    /// </summary>
    /// <param name="warningTexts">Warning text seperated as separate strings.</param>
    /// <returns>A span that adds selectable warning information.</returns>
    private static Span CreateSelectableWarningIndicator(List<string> warningTexts)
    {
        var extendedOrangeContainerBrush = Application.Current?.Resources["ExtendedOrangeContainerBrush"] as Brush;
        var onSurfaceBrush = Application.Current?.Resources["OnSurfaceBrush"] as Brush;

        var warningIndicatorSpan = new Span();

        // The icon is optional. When it cannot be created, the span holds only the warning text.
        var warningIcon = CreateWarningIcon();
        if (warningIcon != null)
        {
            // Center alignment keeps the embedded icon vertically in line with the surrounding
            // text, not sitting on the baseline.
            var warningIconUiContainer = new System.Windows.Documents.InlineUIContainer(warningIcon)
            {
                BaselineAlignment = BaselineAlignment.Center
            };
            warningIndicatorSpan.Inlines.Add(warningIconUiContainer);
        }

        // The warnings are joined with no separator, so ["A", "B"] becomes "AB". Callers must
        // include their own spacing or punctuation in each entry.
        var warningsJoined = string.Join("", warningTexts);

        // The trailing space extends the orange background past the last character, so the badge
        // does not end flush against the text.
        var warningMessageRun = new Run($"{warningsJoined} ")
        {
            Background = extendedOrangeContainerBrush,
            Foreground = onSurfaceBrush,
            FontSize = 14,
            FontWeight = System.Windows.FontWeights.Normal,
        };
        warningIndicatorSpan.Inlines.Add(warningMessageRun);

        return warningIndicatorSpan;
    }

    /// <summary>
    /// Creates the warning icon inside a padded container that uses the orange container brush.
    /// </summary>
    /// <returns>The icon container, or null when the SVG control cannot be created.</returns>
    private static System.Windows.FrameworkElement CreateWarningIcon()
    {
        var extendedOrangeContainerBrush = Application.Current?.Resources["ExtendedOrangeContainerBrush"] as Brush;

        // SvgBitmap is in SharpVectors.Converters.Wpf and is resolved through reflection
        var svgBitmapType = Type.GetType("SharpVectors.Converters.SvgBitmap, SharpVectors.Converters.Wpf");
        if (svgBitmapType == null)
        {
            return null;
        }

        var svgBitmap = Activator.CreateInstance(svgBitmapType) as System.Windows.FrameworkElement;
        if (svgBitmap == null)
        {
            return null;
        }

        // Set UriSource through reflection (avoids hard compile dependency)
        var uriSourceProp = svgBitmapType.GetProperty("UriSource");
        // If the type has no UriSource property, the control is still returned, as an empty 14x14
        // box with no image.
        uriSourceProp?.SetValue(svgBitmap, new Uri("pack://application:,,,/dalbenia.wpf;component/Resources/IxneZo/Icons/warning.svg", UriKind.RelativeOrAbsolute));

        svgBitmap.Width = 14;
        svgBitmap.Height = 14;

        // The 4-pixel spacers on each side pad the orange background around the 14-pixel icon,
        // giving a 22x17 badge. The extra height lets the background sit slightly taller than the
        // icon.
        return new StackPanel()
        {
            Orientation = Orientation.Horizontal,
            Height = 17,
            Background = extendedOrangeContainerBrush,
            VerticalAlignment = VerticalAlignment.Center,
            Children =
            {
                new Border() { Width = 4, },
                svgBitmap,
                new Border() { Width = 4, }
            }
        };
    }

    /// <summary>
    /// Creates a selectable bordered title run that uses inverse surface colors.
    /// </summary>
    /// <param name="text">Header text, shown in upper case.</param>
    /// <returns>An inline run that is selectable for the complete header border.</returns>
    private static Run CreateSelectableBorderedHeader(string text)
    {
        var inverseSurface = Application.Current?.Resources["InverseSurfaceBrush"] as Brush;
        var inverseOnSurface = Application.Current?.Resources["InverseOnSurfaceBrush"] as Brush;

        // The padding spaces make the inverse background form a badge around the text. ToUpper
        // uses the current culture, and a null text throws here.
        var headerRun = new Run($" {text.ToUpper()} ")
        {
            Background = inverseSurface,
            Foreground = inverseOnSurface,
            FontWeight = FontWeights.Normal,
            FontSize = BorderTextBlockFontSize,
        };
        return headerRun;
    }

    /// <summary>
    /// Creates a selectable status indicator run with theme-aware colors.
    /// </summary>
    /// <param name="isOnline">Specifies whether the status is online or offline.</param>
    /// <param name="onlineText">Text shown when the status is online.</param>
    /// <param name="offlineText">Text shown when the status is offline.</param>
    /// <returns>An inline run that is selectable across the complete indicator border.</returns>
    private static Run CreateSelectableStatusIndicator(
        bool isOnline,
        string onlineText,
        string offlineText)
    {
        var statusText = isOnline ? onlineText : offlineText;
        // Online uses the green pair and offline uses the error pair. Background and foreground
        // are taken from matching keys so the text stays readable on its badge.
        var backgroundBrush = isOnline
            ? Application.Current?.Resources["ExtendedGreenBrush"] as Brush
            : Application.Current?.Resources["ErrorBrush"] as Brush;

        var foregroundBrush = isOnline
            ? Application.Current?.Resources["OnExtendedGreenBrush"] as Brush
            : Application.Current?.Resources["OnErrorBrush"] as Brush;

        // The spaces pad the coloured background so the text does not touch the badge edges.
        return new Run($" {statusText} ")
        {
            Background = backgroundBrush,
            Foreground = foregroundBrush,
            FontWeight = FontWeights.Bold,
            FontSize = BorderTextBlockFontSize,
        };
    }

    /// <summary>
    /// Handles changes to the attached document property and keeps the target RichTextBox in sync.
    /// </summary>
    /// <param name="d">The dependency object that changed.</param>
    /// <param name="e">The change event arguments.</param>
    private static void OnDocumentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // If the property is attached to anything other than a RichTextBox, changes are ignored
        // without error.
        if (d is not RichTextBox richTextBox)
        {
            return;
        }

        var flowDocument = e.NewValue as FlowDocument;

        if (flowDocument == null)
        {
            // The Document setter of a RichTextBox does not accept null, so clearing the bound
            // value swaps in a fresh empty FlowDocument. The box then shows nothing instead of
            // keeping the previous content.
            richTextBox.Document = new FlowDocument();
            return;
        }

        // A FlowDocument can be hosted by only one RichTextBox at a time, so one instance should
        // not be bound to two boxes at once.
        richTextBox.Document = flowDocument;
    }
}
