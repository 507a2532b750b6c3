/*
 * Carries an S50 lock device update; the constructor fills every property, but the public setters
 * let callers change any of them afterwards, unlike the online module and relay update objects.
 */
using System;

namespace JaldaTra.Domain.Locks.Update;

public class UpdateS50LockDeviceDto
{
    public UpdateS50LockDeviceDto(Guid? blockListId, string cylinder, string cylinderExtension, string serialNumber, string timeZoneId)
    {
        BlockListId = blockListId;
        Cylinder = cylinder;
        CylinderExtension = cylinderExtension;
        SerialNumber = serialNumber;
		TimeZoneId = timeZoneId;
    }

    public Guid? BlockListId { get; set; }
    public string Cylinder { get; set; }
    public string CylinderExtension { get; set; }
    public string SerialNumber { get; set; }
	public string TimeZoneId { get; set; }
}
