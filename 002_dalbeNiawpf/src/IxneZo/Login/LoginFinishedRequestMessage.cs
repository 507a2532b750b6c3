/*
 * Empty asynchronous request message; a receiver replies with a boolean result.
 */
namespace dalbeNia.wpf.IxneZo.Login;

using CommunityToolkit.Mvvm.Messaging.Messages;

internal class LoginFinishedRequestMessage : AsyncRequestMessage<bool>
{
    public LoginFinishedRequestMessage()
    { }
}
