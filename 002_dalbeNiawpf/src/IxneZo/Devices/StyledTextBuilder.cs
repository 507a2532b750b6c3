using JaldaTra.Application.Common;

namespace dalbeNia.wpf.IxneZo.Devices;

/// <summary>
/// Builds the styled text of an information banner part by part (plain or bold), in the order the
/// parts are appended.
/// </summary>
public sealed class StyledTextBuilder
{
    private readonly List<StyledText> _parts = [];

    private StyledTextBuilder()
    {
    }

    public static StyledTextBuilder Create() => new();

    public StyledTextBuilder Append(string text)
    {
        _parts.Add(new StyledText(text));
        return this;
    }

    public StyledTextBuilder AppendBold(string text)
    {
        _parts.Add(new StyledText(text, "Bold"));
        return this;
    }

    public IReadOnlyList<StyledText> BuildStyledText() => [.. _parts];
}
