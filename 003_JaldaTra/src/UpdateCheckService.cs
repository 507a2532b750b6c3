namespace JaldaTra;

public sealed class UpdateCheckService : IUpdateCheckService
{
	public event EventHandler<UpdateNotificationEventArgs>? UpdateFound;

	public void HandleLaunchUri(string launchUri)
	{
		if (!Uri.TryCreate(launchUri, UriKind.Absolute, out var uri))
		{
			return;
		}

		UpdateFound?.Invoke(this, new UpdateNotificationEventArgs(uri));
	}
}
