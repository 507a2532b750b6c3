using System.Text;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Shared;

/// <summary>
/// Retry detection is a case-sensitive substring match on the message, so differently worded fob
/// errors are not flagged.
/// </summary>
public class ProgrammingExceptionHandler : IProgrammingErrorClassifier
{
    /// <summary>
    /// The error code of programming exceptions.
    /// </summary>
    public int ErrorCode => 5000;

    /// <summary>
    /// Determines if the exception concerns an NFC admin fob.
    /// </summary>
    /// <param name="exception">The exception.</param>
    /// <returns>true if yes false otherwise.</returns>
    public bool IsRetryable(ProgrammingException exception) => exception.Message.Contains("AdminFob: NFC");

    /// <summary>
    /// Localizes the exception message.
    /// </summary>
    /// <param name="exception">The exception.</param>
    /// <returns>Representation of the local exception message.</returns>
    public string DescribeError(ProgrammingException exception)
    {
        StringBuilder result;
        string subMessage;

        result = new StringBuilder();
        result.Append(SharedStrings.ProgrammingException);

        switch (exception.ExceptionType)
        {
            case ProgrammingExceptionType.LockNotConnected:
            subMessage = SharedStrings.ProgrammingException_LockNotConnected;
            break;
            case ProgrammingExceptionType.ProgrammingPacketCreationFailed:
            subMessage = SharedStrings.ProgrammingException_ProgrammingPacketCreationFailed;
            break;
            case ProgrammingExceptionType.InvalidLockConnected:
            subMessage = SharedStrings.ProgrammingException_InvalidLockConnected;
            break;
            // Any other exception type adds no sub-message, leaving just the generic prefix
            // followed by the raw exception message.
            default:
            subMessage = string.Empty;
            break;
        }

        // The parts are joined with no separator, so any spacing or punctuation between them has
        // to come from the resource strings.
        result.Append(subMessage);
        result.Append(exception.Message);

        return result.ToString();
    }
}
