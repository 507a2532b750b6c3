using System.Web;

namespace JaldaTra;

/// <summary>
/// A launch link split into its parts: "{scheme}://{command}?code=...&amp;state=...".
/// </summary>
public sealed class UpdateNotificationEventArgs(Uri uri) : EventArgs
{
	private readonly Dictionary<string, string> parameters = ParseQuery(uri.Query);

	private static Dictionary<string, string> ParseQuery(string query)
	{
		var values = HttpUtility.ParseQueryString(query);
		return values.AllKeys
			.Where(key => key != null)
			.ToDictionary(key => key!, key => values[key] ?? string.Empty);
	}

	public string GetSource()
	{
		return uri.OriginalString;
	}

	public string GetCommand()
	{
		return uri.Host;
	}

	public string GetCode()
	{
		return this.parameters.GetValueOrDefault("code", string.Empty);
	}

	public Dictionary<string, string> GetParameters()
	{
		return this.parameters;
	}
}
