/*
 * Carries one read-only Guid, taken from the constructor's id argument.
 */
using System;
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace dalbeNia.wpf.IxneZo.Devices.Messages
{
    internal class NetworkModuleAddedMessage(Guid id)
    {
        public Guid Id { get; } = id;
    }
}
