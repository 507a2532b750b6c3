/*
 * Empty asynchronous request message; a receiver replies with a boolean.
 */
namespace dalbeNia.wpf.IxneZo.Login;

using CommunityToolkit.Mvvm.Messaging.Messages;

internal class InitiateAuthenticationRequestMessage : AsyncRequestMessage<bool>
{
    public InitiateAuthenticationRequestMessage()
    { }
}
