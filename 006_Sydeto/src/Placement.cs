/// <summary>
/// The device a DeviceFrameArgs is bound to through another reader (Bind); PageLoader names it by
/// its index.
/// </summary>
public class Placement
{
    public int Index { get; set; }
}
