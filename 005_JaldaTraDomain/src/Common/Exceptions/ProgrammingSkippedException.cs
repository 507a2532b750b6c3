namespace JaldaTra.Domain.Common.Exceptions;

/// <summary>
/// Used to indicate that a task cannot be executed because mandatory tasks are failing
/// </summary>
public class ProgrammingSkippedException : ProgrammingException
{
    /// <summary>
    /// Neither constructor sets ExceptionType; only an object initializer can.
    /// </summary>
    public ProgrammingSkippedException(string message) : base(message)
    {
    }

    public ProgrammingSkippedException(string message, Guid id) : base(message, id)
    {
    }
}
