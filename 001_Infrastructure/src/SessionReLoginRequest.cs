using CommunityToolkit.Mvvm.Messaging.Messages;
using JaldaTra.Shared;

public sealed class SessionReLoginRequest : AsyncRequestMessage<SessionReLoginResponse> {
}

public class SessionReLoginResponse {
    /// <summary>
    /// Initializes a new instance of the <see cref="SessionReLoginResponse"/> class.
    /// </summary>
    /// <param name="result">Result of the session expired re-login process</param>
    /// <param name="newLoggedInUser">New logged in user (if different from current, otherwise empty)</param>
    public SessionReLoginResponse(SessionExpiredReLoginResult result, string newLoggedInUser) {
        Result = result;
        Msg = newLoggedInUser ?? string.Empty;
    }

    private readonly SessionExpiredReLoginResult Result;
    public SessionExpiredReLoginResult LoginResult => Result;

    private readonly string Msg;
    public string Message => Msg;
}
