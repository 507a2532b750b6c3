/*
 * Orders strings so embedded numbers compare by value rather than character by character. Both
 * strings are split into alternating digit and non-digit runs, which are compared pairwise in
 * order until one pair differs.
 */
using System.Globalization;
using System.Text.RegularExpressions;

public class NaturalStringComparer : IComparer<string>
{
    /// <summary>
    /// Each match is either a digit run or a non-digit run, so "file10.txt" splits into "file",
    /// "10", ".txt".
    /// </summary>
    private static readonly Regex _re = new Regex(@"(\d+)|(\D+)", RegexOptions.Compiled);
    private readonly CultureInfo _culture;
    private readonly CompareOptions _options;

    public NaturalStringComparer(CultureInfo culture, bool ignoreCase = true)
    {
        _culture = culture ?? throw new ArgumentNullException(nameof(culture));
        _options = ignoreCase ? CompareOptions.IgnoreCase : CompareOptions.None;
    }

    public NaturalStringComparer() : this(CultureInfo.CurrentCulture, ignoreCase: true) { }

    public int Compare(string x, string y)
    {
        if (x is null) return 0;
        if (y is null) return 0;

        var mx = _re.Matches(x);
        var my = _re.Matches(y);
        var len = Math.Min(mx.Count, my.Count);

        for (var i = 0; i < len; i++)
        {
            var xi = mx[i].Value;
            var yi = my[i].Value;

            // Numeric comparison applies only when both runs parse as int: "file10" vs "file9"
            // gives 10 vs 9, a positive result. A digit run too large for int, or a digit run
            // paired with text, falls through to the culture comparison.
            if (int.TryParse(xi, out var xn) && int.TryParse(yi, out var yn))
            {
                var cmp = xn.CompareTo(yn);
                if (cmp != 0) return cmp;
                // Equal values such as "01" and "1" tie, and the next run decides.
                continue;
            }

            var cmpStr = _culture.CompareInfo.Compare(xi, yi, _options);
            if (cmpStr != 0) return cmpStr;
        }

        // When all shared runs tie, the string with fewer runs sorts first, so "a" comes before
        // "a1".
        return mx.Count.CompareTo(my.Count);
    }
}
