/// <summary>
/// Pairs an on/off flag with packet data used as configuration.
/// </summary>
public class FeatureSettings
{
    public bool IsEnabled { get; set; }

    public PacketData Configuration { get; set; }
}
