/*
 * Holds immutable input for creating an online module: an optional blocklist id, cylinder data, a
 * name, a network module id and a serial number.
 */
namespace JaldaTra.Domain.Locks.Create;

public class CreateOnlineModuleDto
{
    public CreateOnlineModuleDto(
        Guid? blocklistId,
        string cylinder,
        string cylinderExtension,
        string name,
        Guid networkModuleId,
        string serialNumber)
    {
        BlocklistId = blocklistId;
        Cylinder = cylinder;
        CylinderExtension = cylinderExtension;
        Name = name;
        NetworkModuleId = networkModuleId;
        SerialNumber = serialNumber;
    }

    /// <summary>
    /// Only this id is declared nullable; the strings are stored as given, unchecked.
    /// </summary>
    public Guid? BlocklistId { get; }
    public string Cylinder { get; }
    public string CylinderExtension { get; }
    public string Name { get; }
    public Guid NetworkModuleId { get; }
    public string SerialNumber { get; }
}
