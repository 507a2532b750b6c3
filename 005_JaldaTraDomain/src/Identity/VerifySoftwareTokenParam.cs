namespace JaldaTra.Domain.Identity;

/// <summary>
/// Represents parameters for verifying a software token in a user-device registration or authentication process.
/// </summary>
/// <remarks>
/// This class is typically used to encapsulate the required data for validating software token-based operations,
/// such as associating a device with a user or confirming user access. Ensure all properties are populated with valid data
/// based on application requirements before using this object.
/// </remarks>
public class VerifySoftwareTokenParam(string friendlyDeviceName, string userCode)
{
    /// <summary>
    /// Gets the user-defined friendly name for the device associated with the registration.
    /// </summary>
    /// <remarks>
    /// The friendly name can be used to easily identify the device in user interfaces or logs. The value is set
    /// when the registration is created and remains immutable for the lifetime of the registration object.
    /// </remarks>
    public string FriendlyDeviceName { get; } = friendlyDeviceName;

    /// <summary>
    /// Gets the user code used for device registration or authentication.
    /// </summary>
    public string UserCode { get; } = userCode;
}
