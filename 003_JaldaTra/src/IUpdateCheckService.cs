namespace JaldaTra;

/// <summary>
/// Takes the link the program was launched with and raises UpdateFound with its parts.
/// </summary>
public interface IUpdateCheckService
{
	event EventHandler<UpdateNotificationEventArgs>? UpdateFound;

	void HandleLaunchUri(string launchUri);
}
