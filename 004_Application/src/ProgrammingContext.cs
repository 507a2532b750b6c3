/*
 * Groups programming keys and target entries as two settable lists, both null until assigned.
 */
using JaldaTra.Application.Programming;

public class ProgrammingContext
{
	public List<ProgrammingKey> Keys { get; set; }
	public List<ProgrammingTarget> Entries { get; set; }
}
