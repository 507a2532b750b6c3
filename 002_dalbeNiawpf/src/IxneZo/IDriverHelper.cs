namespace dalbeNia.wpf.IxneZo;

/// <summary>
/// The USB-to-UART driver through which the MiniLink programming key shows up as a serial port;
/// the front page and the user wizards show a banner while it is missing.
/// </summary>
public interface IDriverHelper
{
    bool IsMiniLinkProgrammingKeyDriverInstalled();

    /// <summary>
    /// Called once the programming key's drivers are reported detected; from then on the driver
    /// counts as installed.
    /// </summary>
    void PairMiniLinkProgrammingKeyDriver();
}
