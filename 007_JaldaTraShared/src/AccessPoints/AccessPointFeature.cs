/*
 * Classifies an access point feature as remote-openable, some other feature, or unknown.
 */
namespace JaldaTra.Shared.AccessPoints;

public enum AccessPointFeature
{
    RemoteOpenable,
    Other,
    Unknown
}
