using System;
using Sydeto.P10if;

public class SecondaryTokenState
{
    public DeviceFrameArgs Link;

    public bool IsSet = false;

    public string SecondaryValue = "";

    public string SecondaryStamp = "0000000000";

    public SecondaryTokenState()
    {
    }

    public void Apply(string value, string stamp)
    {
        // A stored value is dropped when the new value is empty or differs, or when its stamp
        // differs. An empty value leaves the state unset.
        if (SecondaryValue != "" && (value == "" || value != SecondaryValue || stamp.CompareTo(SecondaryStamp) != 0))
        {
            SecondaryValue = "";
            SecondaryStamp = "0000000000";
            IsSet = false;
        }
        if (value == "")
        {
            IsSet = false;
            return;
        }
        SecondaryValue = value;
        SecondaryStamp = stamp;
        IsSet = true;
    }
}
