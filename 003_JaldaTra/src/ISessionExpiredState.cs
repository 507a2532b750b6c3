namespace JaldaTra;

/// <summary>
/// The session's access token, and the way to open the session-expired dialog.
/// </summary>
public interface ISessionExpiredState
{
	string Token { get; set; }

	void OpenDialog(DateTime expiresAt);
}
