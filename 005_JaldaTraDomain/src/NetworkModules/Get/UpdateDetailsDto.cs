/*
 * Gives an update window's start after midnight and its length, both in seconds.
 */
namespace JaldaTra.Domain.NetworkModules.Get;

public class UpdateDetailsDto
{
	public int UpdateTimeFromMidnightInSeconds { get; set; }

	public int UpdateWindowLengthInSeconds { get; set; }
}
