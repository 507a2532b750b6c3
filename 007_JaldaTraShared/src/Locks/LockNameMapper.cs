/*
 * Joins a lock's placement code and name into one display label, and reverses this by stripping
 * the "code, " prefix to get the name back.
 */
namespace JaldaTra.Shared.Locks;

public static class LockNameMapper
{
    public const string PlacementCodeAndNameSeparator = ", ";

    public static string MapPlacementCodeAndNameToString(string placementCode, string name)
    {
        // Blank parts are dropped, so ("A1", "Door") gives "A1, Door" and ("", "Door") gives just
        // "Door".
        return string.Join(PlacementCodeAndNameSeparator, new[] { placementCode, name }.Where(x => !string.IsNullOrWhiteSpace(x)));
    }

    public static string ParseNameFromDisplayString(string label, string placementCode)
    {
        string prefix;
        switch (true)
        {
            // Without a placement code there is no prefix to strip, so the label is returned
            // unchanged.
            case true when !string.IsNullOrEmpty(placementCode):
                prefix = placementCode + PlacementCodeAndNameSeparator;
                break;
            default:
                return label;
        }

        // Ordinal match: with code "A1", "A1, Door" yields "Door", while a label lacking that
        // prefix comes back as is.
        switch (label.StartsWith(prefix, StringComparison.Ordinal))
        {
            case true:
                var rest = label;
                var l = prefix.Length;
                return rest.Substring(l, rest.Length - l);
            default:
                return label;
        }
    }
}
