/// <summary>
/// A label that a device session creates on the connected device (IDeviceSession.CreateLabel).
/// Written for IDeviceSession, which uses it but did not declare it; no caller reads a member of
/// it, so it declares none.
/// </summary>
public interface ILabeled
{
}
