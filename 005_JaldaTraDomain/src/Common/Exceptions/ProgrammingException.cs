namespace JaldaTra.Domain.Common.Exceptions;

/// <summary>
/// This puzzling exception is thrown when there is a problem in the sync logic of the program,
/// There is a problem in logic, expected problems are properly mapped into IxneZoRestException
/// This exception means that there is a bug in code.
/// And must never be thrown if the code would work as expected by developers
/// </summary>
public class ProgrammingException : Exception
{
    /// <summary>
    /// Left at its default when a constructor without an id is used.
    /// </summary>
    private readonly Guid _id;
    /// <summary>
    /// Keeps the enum default unless a constructor or initializer sets it.
    /// </summary>
    private ProgrammingExceptionType _type;

    public ProgrammingException(string message)
        : base(message)
    {
    }

    public ProgrammingException(string message, Guid id)
        : base(message)
    {
        _id = id;
    }

    public ProgrammingException(string message, Guid id, ProgrammingExceptionType exceptionType)
        : base(message)
    {
        _id = id;
        ExceptionType = exceptionType;
    }

    public ProgrammingException(string message, ProgrammingExceptionType exceptionType)
        : base(message)
    {
        ExceptionType = exceptionType;
    }

    /// <summary>
    /// The message is empty here, so only ExceptionType describes the failure.
    /// </summary>
    public ProgrammingException(ProgrammingExceptionType exceptionType)
        : base(string.Empty)
    {
        ExceptionType = exceptionType;
    }

    public Guid ItemId => _id;

    public ProgrammingExceptionType ExceptionType
    {
        get => _type;
        // init allows an object initializer to set it, but only at creation.
        init => _type = value;
    }
}
