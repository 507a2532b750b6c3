/*
 * Pairs a Guid with a name; both are read-only and set at construction.
 */
using System;
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace dalbeNia.wpf.IxneZo.Devices.Messages
{
    internal class NetworkModuleChangedMessage(Guid id, string name)
    {
        public Guid Id { get; } = id;
        public string Name { get; } = name;
    }
}
