namespace JaldaTra.Domain.Identity;

/// <summary>
/// Represents the response returned by a software token verification operation.
/// </summary>
/// <remarks>Use this class to access the result of a software token verification request. The <see
/// cref="Status"/> property indicates whether the verification was successful or failed, along with the reason. This
/// type is typically used in authentication workflows involving virtual software tokens.</remarks>
public class VerifySoftwareTokenResponse
{
    /// <summary>
    /// Gets or sets the current status of the software token verification process.
    /// </summary>
    public VerifySoftwareTokenStatus Status { get; set; }
}
