using CommunityToolkit.Mvvm.Messaging.Messages;

namespace dalbeNia.wpf.Login.Messages;

/// <summary>
/// Sent by the user popup to log out; JaldaTraView replies with the logout task, whose result
/// tells whether the user was logged out and whether a network error stopped it.
/// </summary>
public sealed class UserLogOutRequest : AsyncRequestMessage<(bool Logout, bool NoNetwork)>;
