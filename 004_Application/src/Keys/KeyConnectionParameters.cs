using JaldaTra.Shared.Keys;

namespace JaldaTra.Application.Keys;

/// <summary>
/// This class combines all the information needed to connect to one specific key.
/// </summary>
public sealed class KeyConnectionParameters
{
    /// <summary>
    /// Gets the serial number of the key that should be connected to.
    /// </summary>
    public string SerialNumber { get; init; }

    /// <summary>
    /// Label or initials of the user connecting to the key.
    /// </summary>
    public string Label { get; init; }

    /// <summary>
    /// The last known/acknowledged database version of the target key.
    /// This is used to determine if the key is up to date or not and therefore avoid unnecessary memory transfers.
    /// </summary>
    public int DstVersion { get; init; }

    /// <summary>
    /// The last known/acknowledged database version of the blocklist.
    /// This is used to determine whether the key is up to date or not and therefore avoid unnecessary memory transfers.
    /// </summary>
    /// <remarks>Only HD2 and later</remarks>
    public int BlockListVersion { get; init; }

    /// <summary>
    /// The hardware version of the key. Only HD2 and DOM2 have a connected hardware version.
    /// </summary>
    /// <remarks>Only HD2 and DOM2 have a connected hardware version.</remarks>
    public int HardwareVersion { get; init; }

    /// <summary>
    /// The software version of the key.
    /// </summary>
    public int SoftwareVersion { get; init; }

    /// <summary>
    /// The type of the key this target key is compatible with.
    /// This is used to find the corresponding keys for the operation and therefore to avoid connecting to keys of
    /// the wrong type.
    /// </summary>
    public KeyType Type { get; init; }
}
