/*
 * Holds a mutable error record of code, message, source and details. Update, UpdateWithoutDetails
 * and every helper built on them overwrite the fields and then raise Changed, while Reset clears
 * them without raising it. The exception helpers store GeneralFailure, the exception message, and
 * the base exception's text as the source. Details falls back to the message, and ToString prefers
 * details over a line built from message, source and code.
 */
using System;
using System.IO;

public class ErrorInfo : IDisposable
{
	public enum ErrorCode
	{
		None = 0,
		GeneralFailure = -999999,
		InvalidInput = -999998,
		NotFound = -999997,
		AccessDenied = -999996,
		Cancelled = -999995
	}

	public delegate void ChangeHandler(object sender, EventArgs e);

	private int code;

	private string message;

	private string details;

	private string source;

	private string name;

	private bool disposed;

	public event ChangeHandler Changed;

	public string Name
	{
		get
		{
			return name;
		}
		set
		{
			name = value;
		}
	}

	public string Source
	{
		get
		{
			return source;
		}
		set
		{
			source = value;
		}
	}

	public int Code
	{
		get
		{
			return code;
		}
		set
		{
			code = value;
		}
	}

	/// <summary>
	/// A null or empty details value yields Message instead, so a caller that only reported a
	/// message still gets text here.
	/// </summary>
	public string Details
	{
		get
		{
			if (!string.IsNullOrEmpty(details))
			{
				return details;
			}
			return message;
		}
		set
		{
			details = value;
		}
	}

	public string Message
	{
		get
		{
			return message;
		}
		set
		{
			message = value;
		}
	}

	public ErrorInfo()
		: this("Contoso")
	{
	}

	public ErrorInfo(string initialName)
	{
		details = "";
		disposed = false;
		code = 0;
		name = initialName;
	}

	public void Reset()
	{
		code = 0;
		message = null;
		details = "";
		source = null;
	}

	public virtual void Update(int newCode, string newMessage, string newSource, string newDetails)
	{
		code = newCode;
		message = newMessage;
		source = newSource;
		details = newDetails;
		Changed?.Invoke(this, new EventArgs());
	}

	/// <summary>
	/// Leaves details untouched, so details from an earlier Update still take precedence in Details
	/// and ToString.
	/// </summary>
	public virtual void UpdateWithoutDetails(int newCode, string newMessage, string newSource)
	{
		code = newCode;
		message = newMessage;
		source = newSource;
		Changed?.Invoke(this, new EventArgs());
	}

	public void Report(int newCode, string newMessage)
	{
		UpdateWithoutDetails(newCode, newMessage, "");
	}

	public void CopyFrom(ErrorInfo other)
	{
		// Reads the raw details field rather than the Details property, so an empty details is
		// copied as empty and not replaced by the message.
		Update(other.code, other.message, other.Source, other.details);
	}

	public void ReportInvalidOperation(InvalidOperationException exception)
	{
		UpdateWithoutDetails((int)ErrorCode.GeneralFailure, exception.Message, exception.GetBaseException().ToString());
	}

	public void ReportIoError(IOException exception)
	{
		UpdateWithoutDetails((int)ErrorCode.GeneralFailure, exception.Message, exception.GetBaseException().ToString());
	}

	public void ReportException(Exception exception)
	{
		UpdateWithoutDetails((int)ErrorCode.GeneralFailure, exception.Message, exception.GetBaseException().ToString());
	}

	/// <summary>
	/// Example: code -999999, message "x", source "y" and empty details give "x", a CRLF, then
	/// "y(-999999)".
	/// </summary>
	public override string ToString()
	{
		if (!string.IsNullOrEmpty(details))
		{
			return details;
		}
		return Message + "\r\n" + Source + "(" + Code + ")";
	}

	protected virtual void Release(bool disposing)
	{
		disposed = true;
	}

	public void Close()
	{
		Release(true);
		GC.SuppressFinalize(this);
	}

	void IDisposable.Dispose()
	{
		Close();
	}
}
