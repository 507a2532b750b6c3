using CommunityToolkit.Mvvm.Messaging;

namespace JaldaTra;

/// <summary>
/// Token is the session's access token. OpenDialog marks the session expired at the given time and
/// sends the re-login request that MainWindow answers with the session-expired dialog.
/// </summary>
public sealed class SessionExpiredState(JaldaTra.Infrastructure.AWS.SessionState session, IMessenger messenger) : ISessionExpiredState
{
	public string Token
	{
		get => session.Title;
		set => session.Title = value;
	}

	public void OpenDialog(DateTime expiresAt)
	{
		session.ExpiresAt = expiresAt;
		_ = messenger.Send<SessionReLoginRequest>();
	}
}
