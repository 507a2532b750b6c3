using Sydeto.P10if;

public partial class FobController
{
    /// <summary>
    /// Status of a child controller as its parent session hears it (HandleMessage): port name,
    /// port state, level, fob type, holder, active flag, version, title, port, sub-status and
    /// retry count.
    /// </summary>
    public delegate void ChangeHandler(string portName, int portState, int level, eFobType kind, ExportStatus holder, bool isActive, int version, string title, int port, int subStatusCode, int retryCount);
}
