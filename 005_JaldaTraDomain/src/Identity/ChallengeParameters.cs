namespace JaldaTra.Domain.Identity;

/// <summary>
/// Represents parameters required for an authentication challenge.
/// </summary>
public class ChallengeParameters
{
    /// <summary>
    /// Both values are fixed at construction and stored as given, with no null or format check. A
    /// null or empty destination reaches CodeDeliveryDestination unchanged.
    /// </summary>
    private readonly string _codeDeliveryDestination;
    private readonly string _userId;

    /// <summary>
    /// Initializes a new instance of the <see cref="ChallengeParameters"/> class.
    /// </summary>
    /// <param name="codeDeliveryDestination">The destination to which the challenge code is sent.</param>
    /// <param name="userId">The unique identifier of the user.</param>
    public ChallengeParameters(string codeDeliveryDestination, string userId)
    {
        _codeDeliveryDestination = codeDeliveryDestination;
        _userId = userId;
    }

    /// <summary>
    /// Gets the destination to which the challenge code is sent.
    /// </summary>
    public string CodeDeliveryDestination => _codeDeliveryDestination;

    /// <summary>
    /// Gets the unique identifier of the user.
    /// </summary>
    public string UserId => _userId;
}
