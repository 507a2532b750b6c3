/*
 * Holds a single reboot time, which may be null.
 */
using System;

namespace JaldaTra.Domain.NetworkModules.Get;

public class RebootDetailsDto
{
	public DateTime? RebootTime { get; set; }
}
