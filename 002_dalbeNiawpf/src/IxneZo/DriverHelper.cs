using Microsoft.Win32;

namespace dalbeNia.wpf.IxneZo;

/// <summary>
/// Looks for the service of the Silicon Labs CP210x USB-to-UART driver, the bridge the programming
/// key connects through. Register it as a single instance so a pairing holds for the session.
/// </summary>
public class DriverHelper : IDriverHelper
{
    private const string DriverServiceKey = @"SYSTEM\CurrentControlSet\Services\silabser";

    private bool _isPaired;

    public bool IsMiniLinkProgrammingKeyDriverInstalled()
    {
        if (_isPaired)
        {
            return true;
        }

        using var key = Registry.LocalMachine.OpenSubKey(DriverServiceKey);
        return key != null;
    }

    public void PairMiniLinkProgrammingKeyDriver()
    {
        _isPaired = true;
    }
}
