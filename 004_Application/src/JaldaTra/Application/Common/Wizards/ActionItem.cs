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
    public Action? OnSkipCallback { get; init; }
}
