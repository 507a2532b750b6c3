/*
 * Holds a lock update as settable properties with no constructor and no checks, so unset strings
 * stay null and Type keeps its enum default.
 */
using System;
using JaldaTra.Shared.Locks;

namespace JaldaTra.Domain.Locks.Update;

public class UpdateLockDto
{
	public Guid? BlockListId { get; set; }
	public string Cylinder { get; set; }
	public string CylinderExtension { get; set; }
	public string Name { get; set; }
	public string Placement { get; set; }
	public string SerialNumber { get; set; }
	public string TimeZoneId { get; set; }
	public LockType Type { get; set; }
}
