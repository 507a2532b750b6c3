using System;

/// <summary>
/// The second part of the lock's status message (DeviceFrameArgs.ProcessMessage): the tag the lock
/// holds and its stamp, kept as PrimaryTokenState keeps its part, and the calls PageLoader makes on
/// that tag through the link.
/// </summary>
public class TagTokenState
{
    public DeviceFrameArgs Link;

    public bool IsSet = false;

    public string CurrentPage = "";

    public string CurrentStamp = "0000000000";

    public void HandleInput(string value, string stamp)
    {
        if (CurrentPage != "" && (value == "" || value != CurrentPage || stamp.CompareTo(CurrentStamp) != 0))
        {
            CurrentPage = "";
            CurrentStamp = "0000000000";
            IsSet = false;
        }
        if (value == "")
        {
            IsSet = false;
            return;
        }
        CurrentPage = value;
        CurrentStamp = stamp;
        IsSet = true;
    }

    public ValueErrorScope<bool> IsFound()
    {
        return new ValueErrorScope<bool>(Link.IsFound());
    }

    public ValueErrorScope<bool> ReadTagData()
    {
        ValueErrorScope<bool> result = new ValueErrorScope<bool>();
        ValueErrorScope<string> reply = Link.ReadTagData();
        result.Error.CopyFrom(reply.Error);
        result.Value = !reply.HasError();
        return result;
    }

    /// <summary>
    /// The keyed frames of the link, keyed with the ticket the caller passes.
    /// </summary>
    public ValueErrorScope<string> SendKeyedCommand(string ticket, string value)
    {
        return Link.SendKeyedCommand(ticket, value);
    }

    public ValueErrorScope<string> SendLockCommand(string ticket, string value, string suffix)
    {
        return Link.SendLockCommand(ticket, value + suffix);
    }
}
