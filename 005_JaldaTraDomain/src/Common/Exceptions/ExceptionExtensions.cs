/*
 * Turns any exception into a ProgrammingException: one is returned as is, and others are rebuilt
 * from their message, or from ToString() when the message is empty.
 */
namespace JaldaTra.Domain.Common.Exceptions;

public static class ExceptionExtensions
{
    public static ProgrammingException ToProgrammingException(this Exception exception)
    {
        var message = string.IsNullOrEmpty(exception.Message)
            ? exception.ToString()
            : exception.Message;

        return exception is ProgrammingException o
            ? o
            : new ProgrammingException(message);
    }
}
