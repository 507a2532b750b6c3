/*
 * Pairs a SignupResult with an error string, and neither can change after construction.
 */
namespace JaldaTra.Domain.Identity;

public class SignupResponse
{
    private readonly string _error;

    private readonly SignupResult _result;

    public string Error => _error;

    public SignupResult Result => _result;

    public SignupResponse(SignupResult result, string error)
    {
        _result = result;
        _error = error;
    }

    /// <summary>
    /// Without an error argument, the error becomes the empty string rather than null.
    /// </summary>
    public SignupResponse(SignupResult result)
    {
        _result = result;
        _error = string.Empty;
    }
}
