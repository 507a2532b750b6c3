namespace JaldaTra;

/// <summary>
/// The user's PATH environment variable.
/// </summary>
public interface IPath
{
	bool Contains(string value);

	bool Exists(string fileName);

	void Add(string entry);
}
