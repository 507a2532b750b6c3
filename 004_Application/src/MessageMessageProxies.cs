/*
 * Holds the response from a finished SSO authentication as a message with value equality, and
 * defines an exception that wraps an authentication failure with its cause. Two messages are equal
 * when they have the same runtime type and equal responses, and the hash code follows the same
 * inputs.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using JaldaTra.Domain.Identity;

public class SsoAuthenticationCompletedMessage : IEquatable<SsoAuthenticationCompletedMessage>
{
    [NonSerialized]
    internal string cachedText;

    public SsoAuthenticationCompletedMessage(AuthenticationResponse response)
    {
        Response = response;
    }

    protected SsoAuthenticationCompletedMessage(SsoAuthenticationCompletedMessage original)
    {
        Response = original.Response;
    }

    /// <summary>
    /// Equals requires both sides to report the same contract, so a derived message is never equal
    /// to a base message with the same Response.
    /// </summary>
    protected virtual Type EqualityContract => typeof(SsoAuthenticationCompletedMessage);

    public AuthenticationResponse Response { get; init; }

    public override string ToString()
    {
        StringBuilder builder = new StringBuilder();
        builder.Append("SsoAuthenticationCompletedMessage");
        builder.Append(" { ");
        // AppendFields returns true here, so the output reads "SsoAuthenticationCompletedMessage {
        // Response = X }", with a space before the brace.
        if (AppendFields(builder))
        {
            builder.Append(' ');
        }
        builder.Append('}');
        return builder.ToString();
    }

    protected virtual bool AppendFields(StringBuilder builder)
    {
        // Throws instead of overflowing the stack when printing Response recurses deeply.
        RuntimeHelpers.EnsureSufficientExecutionStack();
        builder.Append("Response = ");
        builder.Append((object)Response);
        return true;
    }

    public static bool operator !=(SsoAuthenticationCompletedMessage left, SsoAuthenticationCompletedMessage right)
    {
        return !(left == right);
    }

    public static bool operator ==(SsoAuthenticationCompletedMessage left, SsoAuthenticationCompletedMessage right)
    {
        // This reference check also makes two nulls equal before the null test on left.
        if ((object)left == (object)right)
        {
            return true;
        }
        if ((object)left == null)
        {
            return false;
        }
        return left.Equals(right);
    }

    public override int GetHashCode()
    {
        // Uses the same inputs that Equals compares, so equal messages always hash alike.
        return EqualityComparer<Type>.Default.GetHashCode(EqualityContract) * -1521134295
            + EqualityComparer<AuthenticationResponse>.Default.GetHashCode(Response);
    }

    public override bool Equals(object obj)
    {
        // Any object of another type becomes null here, so the result is false.
        return Equals(obj as SsoAuthenticationCompletedMessage);
    }

    public virtual bool Equals(SsoAuthenticationCompletedMessage other)
    {
        if ((object)this == (object)other)
        {
            return true;
        }
        if ((object)other == null)
        {
            return false;
        }
        if (EqualityContract != other.EqualityContract)
        {
            return false;
        }
        return EqualityComparer<AuthenticationResponse>.Default.Equals(Response, other.Response);
    }

    public virtual SsoAuthenticationCompletedMessage Clone()
    {
        // Builds the copy through the protected copy constructor, so derived types can chain it.
        return new SsoAuthenticationCompletedMessage(this);
    }

    public void GetResponse(out AuthenticationResponse response)
    {
        response = Response;
    }
}

public class AuthenticationFailureException : Exception
{
    [NonSerialized]
    internal string context;

    public AuthenticationFailureException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
