using System;

/// <summary>
/// The first part of the lock's status message (DeviceFrameArgs.ProcessMessage): the master key
/// the lock reports and its stamp, kept as PrimaryTokenState keeps its part.
/// </summary>
public class MasterKeyState
{
    public DeviceFrameArgs Link;

    public bool IsKeyLoaded = false;

    /// <summary>
    /// Set when the lock reports the same key with the same stamp again, so the key stands.
    /// </summary>
    public bool IsAuthorized = false;

    public string MasterKey = "";

    public string MasterStamp = "0000000000";

    public void OnKeyUpdate(string value, string stamp)
    {
        IsAuthorized = MasterKey != "" && value == MasterKey && stamp.CompareTo(MasterStamp) == 0;
        if (MasterKey != "" && !IsAuthorized)
        {
            MasterKey = "";
            MasterStamp = "0000000000";
            IsKeyLoaded = false;
        }
        if (value == "")
        {
            IsKeyLoaded = false;
            return;
        }
        MasterKey = value;
        MasterStamp = stamp;
        IsKeyLoaded = true;
    }
}
