/*
 * Carries a page Guid in PageId, which stays settable after construction.
 */
using System;
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace dalbeNia.wpf.IxneZo.Devices.Messages
{
    public class DeviceUpdatedMessage(Guid pageId)
    {
        public Guid PageId { get; set; } = pageId;
    }
}
