/*
 * Reuses the toolkit's ValueChangedMessage, so receivers read the removed Guid through Value.
 */
using System;
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace dalbeNia.wpf.IxneZo.Devices.Messages
{
    internal class NetworkModuleRemovedMessage(Guid value) : ValueChangedMessage<Guid>(value)
    {
    }
}
