/// <summary>
/// The device parameters FobController.SetParameter takes (LockBridge.ResetSession names the one).
/// </summary>
public enum CommandCode
{
    LOG_BEFORE_RECONNECT_INTERVAL
}
