using System;
using Sydeto.P10if;

public class PrimaryTokenState
{
    public DeviceFrameArgs Link;

    public bool IsSet = false;

    public string PrimaryValue = "";

    public string PrimaryStamp = "0000000000";

    public PrimaryTokenState()
    {
    }

    public void Apply(string value, string stamp)
    {
        // A stored value is dropped when the new value is empty or differs, or when its stamp
        // differs. An empty value leaves the state unset.
        if (PrimaryValue != "" && (value == "" || value != PrimaryValue || stamp.CompareTo(PrimaryStamp) != 0))
        {
            PrimaryValue = "";
            PrimaryStamp = "0000000000";
            IsSet = false;
        }
        if (value == "")
        {
            IsSet = false;
            return;
        }
        PrimaryValue = value;
        PrimaryStamp = stamp;
        IsSet = true;
    }
}
