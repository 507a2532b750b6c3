using CommunityToolkit.Mvvm.Messaging.Messages;

namespace dalbeNia.wpf.IxneZo.Devices.Messages
{
    /// <summary>
    /// Sent by the manage devices page to leave it for the start of the wizard; the route answers
    /// once it has gone back (true) or stayed because the user kept the changes (false).
    /// </summary>
    internal class GoBackToWizardMessage : AsyncRequestMessage<bool>
    {
    }
}
