/*
 * Reports current and next integer versions plus an update-available flag.
 */
namespace JaldaTra.Domain.NetworkModules.Get;

public class SoftwareUpdateInfoDto
{
	public int CurrentVersion { get; set; }

	public bool IsUpdateAvailable { get; set; }

	public int NextVersion { get; set; }
}
