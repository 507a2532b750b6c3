namespace JaldaTra.Application.Common.Wizards;

public sealed class ActionItem {
    public bool IsError { get; init; }
    /// <summary>
    /// Defaults to true, not null, so it must be cleared explicitly.
    /// </summary>
    public bool? IsWarning { get; init; } = true;
    public string Text { get; init; }
    public ActionItemIconType Type { get; init; }
    public bool IsSkippable { get; init; }
    /// <summary>
    /// Whether a skippable item's skip link can be used now; on unless cleared.
    /// </summary>
    public bool IsSkipEnabled { get; init; } = true;
    public Action? OnSkipCallback { get; init; }
}
