/*
 * Carries an online module update whose values are fixed at construction: every setter is private,
 * and the constructor copies each argument into its property unchanged.
 */
using System;

namespace JaldaTra.Domain.Locks.Update;

public class UpdateOnlineModuleDto
{
	public UpdateOnlineModuleDto(string name, string cylinder, string cylinderExtension, string serialNumber, Guid networkModuleId, Guid? blockListId)
    {
		Name = name;
        Cylinder = cylinder;
        CylinderExtension = cylinderExtension;
        SerialNumber = serialNumber;
		NetworkModuleId = networkModuleId;
		BlockListId = blockListId;
    }

    public string Name { get; private set; }
    public string Cylinder { get; private set; }
    public string CylinderExtension { get; private set; }
    public string SerialNumber { get; private set; }
	public Guid NetworkModuleId { get; private set; }
	/// <summary>
	/// Nullable, unlike NetworkModuleId, so a caller can pass no block list at all.
	/// </summary>
	public Guid? BlockListId { get; private set; }
}
