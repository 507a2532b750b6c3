/*
 * Event data for a notification; strings start empty and Properties starts as a fresh dictionary,
 * so none are null.
 */
using System;
using System.Collections.Generic;

public class NotificationEventArgs : EventArgs
{
    public string Title2 { get; set; } = string.Empty;

    public string Description { get; set; } = string.Empty;

    public string Reason { get; set; } = string.Empty;

    public Dictionary<string, string> Properties { get; set; } = new Dictionary<string, string>();
}
