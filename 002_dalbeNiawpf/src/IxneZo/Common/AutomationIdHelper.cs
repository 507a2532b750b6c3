using System.Text.RegularExpressions;

namespace dalbeNia.wpf.IxneZo.Common;

/// <summary>
/// Blank or null text gives an empty string even when append is set; "door group" with "Btn" gives
/// "DoorGroupBtn".
/// </summary>
internal class AutomationIdHelper
{
    /// <summary>
    /// Converts the String to camel case.
    /// </summary>
    /// <param name="text">
    /// The string which to convert.
    /// </param>
    /// <returns>
    /// The <see cref="string"/> in camel case.
    /// </returns>
    public static string MakeCamelCase(string text, string append)
    {
        // Using Regex.
        return string.IsNullOrWhiteSpace(text) ? string.Empty : Regex.Replace(text.ToLower(), "^[a-z]|(?<= )[a-z]", match => match.Value.ToUpper()).Replace(" ", string.Empty) + append;
    }
}
