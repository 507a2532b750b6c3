/*
 * Exception type holding a message and, optionally, the inner exception that caused it.
 */
using System;

namespace JaldaTra.Domain.Common.Exceptions;

public class CognitoException : Exception
{
    public CognitoException(string message) : base(message)
    {
    }

    public CognitoException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
