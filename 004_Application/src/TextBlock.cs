/*
 * Models a tree of text rows. Each TextBlock holds DataText spans for its own row, a list of child
 * blocks and display flags. The Add methods either create a child whose first span holds the given
 * text, or append styled spans to the current block. Every Add method returns a TextBlock so calls
 * can be chained, and returnParent chooses whether the chain continues on the new child or on the
 * parent.
 */
using JaldaTra.Application.Common;
using JaldaTra.Application.Common.Tasks;
using JaldaTra.Shared;
using JaldaTra.Shared.Premises;
using System.Collections.Generic;

namespace JaldaTra.Application;

public class TextBlock
{
    public List<TextBlock> Children { get; } = new List<TextBlock>();
    public List<DataText> Spans { get; set; } = new List<DataText>();
    public List<DataText> Notes { get; } = new List<DataText>();
    /// <summary>
    /// Only this class sets it, through AddItem and AddTextItem on new children; blocks created
    /// elsewhere stay false.
    /// </summary>
    public bool IsExpanded { get; private set; }
    public bool IsReadOnly { get; }
    public bool IsEmphasized { get; set; }

    public TextBlock AddItem(
        string text,
        TaskType taskType,
        PremiseIcon? premiseIcon = null,
        GeneralIcon? generalIcon = null,
        bool isExpanded = true,
        bool returnParent = false,
        bool isEmphasized = false,
        bool showAlert = false,
        bool glowRow = false
    )
    {
        TextBlock newSection = new TextBlock();

        newSection.Spans = new List<DataText>(1)
        {
            new DataText(text, taskType, premiseIcon, generalIcon, null, showAlert, glowRow, null, null, null, null, null, false)
        };

        newSection.IsExpanded = isExpanded;
        newSection.IsEmphasized = isEmphasized;
        Children.Add(newSection);
        // With returnParent true the parent comes back, so further calls add siblings; with false
        // the child comes back and calls nest one level deeper.
        if (!returnParent)
            return newSection;
        return this;
    }

    public TextBlock AddTextItem(
        string text,
        string label = default,
        PremiseIcon? premiseIcon = null,
        bool isExpanded = true,
        bool returnParent = false,
        bool showAlert = false)
    {
        TextBlock newSection = new TextBlock();

        newSection.Spans = new List<DataText>(1)
        {
            new DataText(text, TaskType.Default, null, null, null, false, false, null, null, null, null, null, false)
        };

        newSection.IsExpanded = isExpanded;
        // A null label adds no second span, but an empty string still does, which gives the child
        // two spans.
        if (label != null)
            newSection.Spans.Add(new DataText(label, TaskType.Default, premiseIcon, null, null, showAlert, false, null, null, null, null, null, false));
        Children.Add(newSection);
        if (returnParent)
            return this;
        return newSection;
    }

    public TextBlock AddStyledRun(StyledText styledText)
    {
        // The span's own text is empty; the visible text is carried by the StyledText.
        Spans.Add(new DataText(string.Empty, TaskType.Default, null, null, styledText, false, false, null, null, null, null, null, false));
        return this;
    }

    public TextBlock AddLabeledText(
        string text,
        string strikethroughText,
        PremiseIcon? premiseIcon = null
    )
    {
        bool hasText = !string.IsNullOrEmpty(text);
        bool hasStrikethroughText = !string.IsNullOrEmpty(strikethroughText);

        if (hasText)
        {
            StyledText newText = new StyledText(text, "Medium", "Underline", "OnSurfaceBrush");
            Spans.Add(new DataText(string.Empty, TaskType.Default, null, null, newText, false, false, null, null, null, null, null, false));
        }

        // The two-space span is added only when both runs exist: text "A" with strikethrough "B"
        // gives three spans, underlined A, spaces, struck B.
        if (hasText && hasStrikethroughText)
            Spans.Add(new DataText("  ", TaskType.Default, null, null, null, false, false, null, null, null, null, null, false));

        if (hasStrikethroughText)
        {
            StyledText oldText = new StyledText(strikethroughText, null, "StrikeThrough", "OnSurfaceVariantBrush");
            Spans.Add(new DataText(string.Empty, TaskType.Default, null, null, oldText, false, false, null, null, null, null, null, false));
        }

        // Without an icon the method stops after the text spans; with one, even when both strings
        // are empty, a single-space span carries the icon.
        if (!premiseIcon.HasValue)
            return this;

        // The icon uses the main brush when current text is shown, and the variant brush when only
        // struck text or nothing is shown.
        var iconBrush = hasText ? "OnSurfaceBrush" : "OnSurfaceVariantBrush";

        Spans.Add(new DataText(" ", TaskType.Default, premiseIcon, null, null, false, false, iconBrush, null, null, null, null, false));
        return this;
    }

    /// <summary>
    /// Adds a new child row instead of spans on this block: struck old text followed by new text,
    /// both in the variant brush. It then returns this block for chaining.
    /// </summary>
    public TextBlock AddStrikethroughPair(string text, string strikethroughText)
    {
        StyledText oldText = new StyledText(strikethroughText, null, "Strikethrough", "OnSurfaceVariantBrush");
        StyledText newText = new StyledText(text, null, null, "OnSurfaceVariantBrush");
        var secondRow = new List<DataText>(2)
        {
            new DataText(string.Empty, TaskType.Default, null, null, oldText, false, false, null, null, null, null, null, false),
            new DataText(string.Empty, TaskType.Default, null, null, newText, false, false, null, null, null, null, null, false)
        };

        Children.Add(new TextBlock
        {
            Spans = secondRow
        });
        return this;
    }
}
