/*
 * Names the general icons: a warning, a filled info icon, or unknown.
 */
namespace JaldaTra.Shared;

public enum GeneralIcon
{
    Warning,
    InfoFilled,
    Unknown
}
