/*
 * A WPF user control that renders action items as a flow document, with one paragraph per item
 * holding an icon, the item's text split into normal or bold runs, and an optional skip link.
 * Setting Item or Items fires a change callback, which calls UpdateLine or UpdateLines; each
 * clears the document and then passes each item through ParseInput and Update. TextStyle and
 * TextBackground have no change callbacks, so they are read only while content is built, and
 * changing them later has no effect until the next rebuild. IsDocumentEnabled is reset to false on
 * every rebuild and set to true only when a skip link is added.
 */
using JaldaTra.Application.Common.Wizards;
using JaldaTra.Presentation;
using JaldaTra.Shared;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using dalbeNia.wpf.IxneZo.Common.Controls.InlineText;
using SharpVectors.Converters;

namespace dalbeNia.wpf.IxneZo.Common.Controls.FlowDocumentControl;

/// <summary>
/// Interaction logic for FlowDocumentControl.xaml
/// </summary>
internal partial class FlowDocumentControl : UserControl
{
    /// <summary>
    /// One helper per control, used by ParseInput to split text into tokens and by Update to build
    /// the icon and animate it.
    /// </summary>
    private readonly FlowDocumentHelper _flowDocumentHelper = new();

    #region Dependency properties

    /// <summary>
    /// No change callback: Update always appends to whichever document instance is current when it
    /// runs.
    /// </summary>
    public static readonly DependencyProperty DocumentProperty = DependencyProperty.Register(
        "Document",
        typeof(FlowDocument),
        typeof(FlowDocumentControl),
        new PropertyMetadata(null)
        );

    public static readonly DependencyProperty ItemProperty = DependencyProperty.Register(
        "Item",
        typeof(ActionItem),
        typeof(FlowDocumentControl),
        new PropertyMetadata(null, OnItemChanged)
        );

    public static readonly DependencyProperty TextStyleProperty = DependencyProperty.Register(
        "TextStyle",
        typeof(Style),
        typeof(FlowDocumentControl),
        new PropertyMetadata(null)
        );

    public static readonly DependencyProperty TextBackgroundProperty = DependencyProperty.Register(
        "TextBackground",
        typeof(Brush),
        typeof(FlowDocumentControl),
        new PropertyMetadata(null)
        );

    /// <summary>
    /// Item and Items both rebuild the same Document, and each rebuild clears it first, so
    /// whichever was set last decides the content.
    /// </summary>
    public static readonly DependencyProperty ItemsProperty = DependencyProperty.Register(
        "Items",
        typeof(IEnumerable<ActionItem>),
        typeof(FlowDocumentControl),
        new PropertyMetadata(null, OnItemsChanged)
        );

    /// <summary>
    /// After a rebuild this is true only if at least one item got a skip link.
    /// </summary>
    public static readonly DependencyProperty IsDocumentEnabledProperty = DependencyProperty.Register(
        "IsDocumentEnabled",
        typeof(bool),
        typeof(FlowDocumentControl),
        new PropertyMetadata(false)
        );

    #endregion Dependency properties

    #region Constructor

    public FlowDocumentControl()
    {
        InitializeComponent();

        // Pre-define a document instance on loading the contorl to avoid a null ref exception on the "bind-mode"
        Document = new FlowDocument
            {
                FontSize = 14,
                LineHeight = 20,
                LineStackingStrategy = LineStackingStrategy.BlockLineHeight,
                TextAlignment = TextAlignment.Left,
                FontFamily = new System.Windows.Media.FontFamily(UserInterfaceConstants.FontFamilyName),
                PagePadding = new Thickness(0)
            };
    }

    #endregion Constructor

    #region Methods

    private static void OnItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not FlowDocumentControl control) return;
        // A null new value returns before anything is cleared, so setting Item back to null leaves
        // the previous item's paragraph on screen.
        if (e.NewValue is null) return;

        control.UpdateLine(e.NewValue as ActionItem);
    }

    private static void OnItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not FlowDocumentControl control) return;
        if (e.NewValue is null) return;

        control.UpdateLines(e.NewValue as IEnumerable<ActionItem>);
    }

    /// <summary>
    /// Public, so callers can also rebuild directly. The document is cleared even when item is
    /// null, which leaves it empty.
    /// </summary>
    public void UpdateLine(ActionItem? item)
    {
        // Clear the whole document at first
        Document.Blocks.Clear();
        IsDocumentEnabled = false;

        if (item is null) return;

        // Create the new content
        var tokens = ParseInput(item.Text ?? string.Empty);
        // A null Text is parsed as an empty string, so the paragraph still shows the icon and, if
        // enabled, the skip link.
        Update(tokens, item);
    }

    public void UpdateLines(IEnumerable<ActionItem>? items)
    {
        // Clear the whole document at first
        Document.Blocks.Clear();
        IsDocumentEnabled = false;

        if (items is null) return;

        // Each item adds its own paragraph in enumeration order, so an empty sequence leaves an
        // empty document.
        foreach (var item in items)
        {
            // Create the new content
            var tokens = ParseInput(item.Text ?? string.Empty);
            Update(tokens, item);
        }
    }

    private ICollection<FlowDocumentControlToken> ParseInput(string input)
    {
        return _flowDocumentHelper.Parse(input);
    }

    private void Update(ICollection<FlowDocumentControlToken> tokens, ActionItem item)
    {
        // A zero margin keeps stacked paragraphs from adding gaps beyond the document's fixed
        // 20-unit line height.
        var paragraph = new Paragraph
        {
            Margin = new Thickness(0),
            TextAlignment = TextAlignment.Left
        };

        // Add icon
        var image = _flowDocumentHelper.GetIcon(item.Type);

        // Only the Loading icon type gets the rotation; every other icon is static.
        if (item.Type == ActionItemIconType.Loading)
        {
            _flowDocumentHelper.AddRotateAnimation(image);
        }

        // Prepare the text format
        var inlineTextFormat = InlineTextUtilities.CreateRunStyle(TextStyle);

        // Add the image
        var iconInlineUiContainer = new InlineUIContainer(image)
        {
            BaselineAlignment = BaselineAlignment.Center
        };
        // The icon is added before any text run, so it always leads the line.
        paragraph.Inlines.Add(iconInlineUiContainer);

        // Add each token of text to the flow document
        foreach (var token in tokens)
        {
            // Every token becomes its own run with the shared style and background. Only the Bold
            // token weight maps to FontWeights.Bold; any other value renders normal.
            var run = new Run
            {
                Background = TextBackground,
                Style = inlineTextFormat,
                Text = token.Token,
                FontWeight = token.TokenFontWeight == FlowDocumentControlTokenFontWeight.Bold
                    ? FontWeights.Bold
                    : FontWeights.Normal
            };

            paragraph.Inlines.Add(run);
        }

        // Add text on click action (hyperlink) if present
        if (item.IsSkippable && item.IsSkipEnabled && item.OnSkipCallback is not null)
        {
            // Add separator which is needed for showing the text background
            IsDocumentEnabled = true;
            paragraph.Inlines.Add(new Run(" ") { Background = TextBackground });

            // The link colour comes from the application's PrimaryBrush resource. If that resource
            // is missing or is not a Brush, it falls back to white.
            var hyperlink = new Hyperlink(new Run(SharedStrings.Skip))
            {
                Foreground = Application.Current.TryFindResource("PrimaryBrush") as Brush ?? Brushes.White,
                Background = TextBackground,
                TextDecorations = TextDecorations.Underline,
                NavigateUri = new Uri("skip://action"),
                Cursor = System.Windows.Input.Cursors.Hand
            };

            // NavigateUri is set so that a click raises RequestNavigate. The handler runs the
            // item's callback instead of navigating to the skip scheme.
            hyperlink.RequestNavigate += (_, e) =>
                                         {
                                             // OnSkipCallback was checked for null when the link was
                                             // built, but it is read again at click time.
                                             item.OnSkipCallback!.Invoke();
                                             // Marking the event handled stops it from being
                                             // handled again further up the tree.
                                             e.Handled = true;
                                         };

            // Note: Bold-Feature not needed for "Skip"
            paragraph.Inlines.Add(hyperlink);
        }

        // The paragraph is appended rather than replacing content, so UpdateLine and UpdateLines
        // must clear the blocks before calling this.
        Document.Blocks.Add(paragraph);
    }

    #endregion Methods

    #region Properties

    public ActionItem? Item
    {
        get => (ActionItem?)GetValue(ItemProperty);
        set => SetValue(ItemProperty, value);
    }

    public IEnumerable<ActionItem>? Items
    {
        get => (IEnumerable<ActionItem>?)GetValue(ItemsProperty);
        set => SetValue(ItemsProperty, value);
    }

    public Brush? TextBackground
    {
        get => (Brush?)GetValue(TextBackgroundProperty);
        set => SetValue(TextBackgroundProperty, value);
    }

    public Style? TextStyle
    {
        get => (Style?)GetValue(TextStyleProperty);
        set => SetValue(TextStyleProperty, value);
    }

    /// <summary>
    /// The getter casts without a null check. Update relies on the instance created in the
    /// constructor, or a replacement set through binding.
    /// </summary>
    public FlowDocument Document
    {
        get => (FlowDocument)GetValue(DocumentProperty);
        set => SetValue(DocumentProperty, value);
    }

    public bool IsDocumentEnabled
    {
        get => (bool)GetValue(IsDocumentEnabledProperty);
        set => SetValue(IsDocumentEnabledProperty, value);
    }

    #endregion
}
