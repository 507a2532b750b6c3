using System.IO;

namespace JaldaTra;

/// <summary>
/// Reads and extends the PATH variable of the current user.
/// </summary>
public sealed class UserPath : IPath
{
	private const string Variable = "PATH";

	private static string[] Entries(EnvironmentVariableTarget target)
	{
		return (Environment.GetEnvironmentVariable(Variable, target) ?? string.Empty)
			.Split(Path.PathSeparator, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
	}

	public bool Contains(string value)
	{
		return Entries(EnvironmentVariableTarget.User).Any(entry => entry.Contains(value, StringComparison.OrdinalIgnoreCase));
	}

	public bool Exists(string fileName)
	{
		return Entries(EnvironmentVariableTarget.Process).Any(directory => File.Exists(Path.Combine(directory, fileName)));
	}

	public void Add(string entry)
	{
		var entries = Entries(EnvironmentVariableTarget.User).Append(entry);
		Environment.SetEnvironmentVariable(Variable, string.Join(Path.PathSeparator, entries), EnvironmentVariableTarget.User);
	}
}
