/*
 * Holds a user right's description, with an optional styled-inline note and an optional text
 * decoration string.
 */
using JaldaTra.Application.Services;
namespace JaldaTra.Application.Common;

public class UserRightDescription(string Description, IReadOnlyList<StyledInlineItem>? Note = null, string? TextDecoration = null) {
    public string Description { get; } = Description;
    public IReadOnlyList<StyledInlineItem>? Note { get; } = Note;
    public string? TextDecoration { get; } = TextDecoration;
}
