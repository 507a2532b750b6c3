using System;

/// <summary>Status changed event arguments.</summary>
/// <param name="status">The changed status.</param>
public class StatusChangedEventArgs(bool status) : EventArgs
{
    /// <summary>Gets the changed status.</summary>
    public bool Status { get; } = status;
}
