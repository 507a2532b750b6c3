/// <summary>
/// Disposable reader returning all lines, or the lines from a named section.
/// </summary>
public interface ISessionReader : IDisposable
{
    string[] ReadLines();

    string[] ReadLinesFrom(string section);
}
