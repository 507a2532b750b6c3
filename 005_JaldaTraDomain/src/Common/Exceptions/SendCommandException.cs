namespace JaldaTra.Domain.Common.Exceptions;

/// <summary>
/// Indicates that groupware command has failed without giving detailed problem.
/// </summary>
public class SendCommandException : System.Exception
{

    /// <summary>
    /// Carries only a message, with no request details or inner exception.
    /// </summary>
    public SendCommandException(string message) : base(message)
    {
    }
}
