/// <summary>
/// Turns identifier strings and integers into formatted strings.
/// </summary>
public interface IIdentifierFormatter
{
    string FormatIdentifier(string identifier);
    string FormatNumber(int number);
}
