using CommunityToolkit.Mvvm.Messaging.Messages;
using JaldaTra.Domain.Identity;

/// <summary>
/// Sent when an SSO sign-in that came back through the URI-scheme callback has finished.
/// </summary>
public sealed class AuthenticationResultMessage(AuthenticationResponse response) : ValueChangedMessage<AuthenticationResponse>(response);
