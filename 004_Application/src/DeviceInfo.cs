/// <summary>
/// Read-only record of a device's id, serial number and hardware and software versions, fixed at
/// construction.
/// </summary>
public class DeviceInfo(Guid id, int serialNumber, string hardwareVersion, string softwareVersion)
{
	public Guid Id => id;
	public int SerialNumber => serialNumber;
	public string HardwareVersion => hardwareVersion;
	public string SoftwareVersion => softwareVersion;
}
