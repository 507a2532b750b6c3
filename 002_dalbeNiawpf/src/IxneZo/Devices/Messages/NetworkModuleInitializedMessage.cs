/*
 * Same shape as the added message: one read-only Guid set at construction.
 */
using System;
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace dalbeNia.wpf.IxneZo.Devices.Messages
{
    internal class NetworkModuleInitializedMessage(Guid id)
    {
        public Guid Id { get; } = id;
    }
}
