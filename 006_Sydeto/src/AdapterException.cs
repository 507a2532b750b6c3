/*
 * Exception type built from a message, an inner exception, or both.
 */
using System;

public class AdapterException : Exception
{
	public AdapterException(string message)
		: base(message)
	{
	}

	/// <summary>
	/// Prefixes the inner message; passing null throws here before the base constructor runs.
	/// </summary>
	public AdapterException(Exception innerException)
		: base("AdapterException: " + innerException.Message, innerException)
	{
	}

	public AdapterException(string message, Exception innerException)
		: base(message, innerException)
	{
	}
}
