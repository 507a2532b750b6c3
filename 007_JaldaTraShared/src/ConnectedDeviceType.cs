/*
 * Lists the kinds of device that can be connected: key fobs, K5 keys, locks and programming keys.
 */
namespace JaldaTra.Shared;

public enum ConnectedDeviceType
{
    KeyFob,
    K5Key,
    Lock,
    ProgrammingKey
}
