using JaldaTra.Application.Common;
using JaldaTra.Application.Common.Tasks;
using JaldaTra.Shared;
using JaldaTra.Shared.Premises;

/// <summary>
/// An ordinary, read-only text item in the Task List. DataText is immutably constructed
/// and cannot be modified later.
/// </summary>
public record DataText(
    string Text,
    TaskType TaskType = TaskType.Default,
    PremiseIcon? PremiseIcon = default,
    GeneralIcon? GeneralIcon = default,
    StyledText StyledText = null,
    bool ShowPremiseIconBeforeText = false,
    bool SuppressColon = false,
    string IconBrush = null,
    string ErrorTagText = null,
    string ErrorTagTooltip = null,
    string AbortedTagText = null,
    string AbortedTagTooltip = null,
    bool ShowInFeedbackOnly = false) {
    /// <summary>
    /// The text that is displayed. This text is ALWAYS preceded by a colon, e.g. ":&lt;DisplayName>".
    /// This is typically used for displaying the current value of a dependency, or for
    /// auxiliary information such as "Id:13371493977".
    /// </summary>
    public string Text { get; init; } = Text;

    /// <summary>
    /// Type code that determines whether the text is styled as a normal data text, or as
    /// an error hint, a tooltip, an empty value, a disabled value, or a data text that becomes
    /// visible only in the task's <see cref="TaskFeedback"/>.
    /// </summary>
    public TaskType TaskType { get; init; } = TaskType;

    /// <summary>
    /// Optional icon displayed next to the text instead of a preceding colon. Can be used
    /// only when <see cref="TaskType"/> is Default.
    /// </summary>
    public PremiseIcon? PremiseIcon { get; init; } = PremiseIcon;

    /// <summary>
    /// Optional icon displayed next to the text instead of a preceding colon. Can be used
    /// only when <see cref="TaskType"/> is Default.
    /// </summary>
    public GeneralIcon? GeneralIcon { get; init; } = GeneralIcon;

    /// <summary>
    /// When <see cref="TaskType"/> is Default, a plain string can be replaced by
    /// <see cref="StyledText"/> that is displayed instead of <see cref="Text"/>.
    /// </summary>
    public StyledText StyledText { get; init; } = StyledText;

    /// <summary>
    /// Shows the premise icon before the text as normal feedback.
    /// Applies only when <see cref="TaskType"/> is Default. If the data text refers to a
    /// premise-type object, TaskList already shows the premise icon by default before
    /// the text. Setting this property is useful mainly when <see cref="PremiseIcon"/> is
    /// set to something different from the object's actual premise icon.
    /// </summary>
    public bool ShowPremiseIconBeforeText { get; init; } = ShowPremiseIconBeforeText;

    /// <summary>
    /// Can be used to suppress the displaying of colon on a normal text. Components
    /// may use this when the colon is not desired, e.g. if we want to display an inline
    /// image etc. This works with other TaskType values as well than Default, e.g. as an empty value
    /// where the inline text (e.g. icon) is centered.
    /// </summary>
    public bool SuppressColon { get; init; } = SuppressColon;

    /// <summary>
    /// The color property of an icon next to the text. Only the icon color is affected.
    /// Can be used only when <see cref="TaskType"/> is Default.
    /// </summary>
    public string IconBrush { get; init; } = IconBrush;

    /// <summary>
    /// Can be used only when TaskType is Error. However, unlike other tags,
    /// the TEXT is optional. If only tooltip is defined, only
    /// an icon (no text) is shown.
    /// </summary>
    public string ErrorTagText { get; init; } = ErrorTagText;

    /// <summary>
    /// Can be used only when TaskType is Error. However, unlike other tags,
    /// the TOOLTIP is optional. If only text is defined, only
    /// the text (no icon) is shown.
    /// </summary>
    public string ErrorTagTooltip { get; init; } = ErrorTagTooltip;

    /// <summary>
    /// Can be used only when TaskType is Aborted. However, unlike other tags,
    /// the TEXT is optional. If only tooltip is defined, only
    /// an icon (no text) is shown.
    /// </summary>
    public string AbortedTagText { get; init; } = AbortedTagText;

    /// <summary>
    /// Can be used only when TaskType is Aborted. However, unlike other tags,
    /// the TOOLTIP is optional. If only text is defined, only
    /// the text (no icon) is shown.
    /// </summary>
    public string AbortedTagTooltip { get; init; } = AbortedTagTooltip;

    /// <summary>
    /// You can then hide this item normally in the TaskList, and show it only in the TaskList's
    /// Task Feedback panel.
    /// </summary>
    public bool ShowInFeedbackOnly { get; init; } = ShowInFeedbackOnly;
}
