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

	public string Details
	{
		get
		{
			// Null or empty details fall back to the message.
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

	public ErrorInfo(string A_0)
	{
		// Starts empty rather than null, so Details returns the message until details are set.
		details = "";
		disposed = false;
		code = 0;
		name = A_0;
	}

	public void Reset()
	{
		// Raises no Changed event and leaves Name as it is.
		code = 0;
		message = null;
		details = "";
		source = null;
	}

	public virtual void Update(int A_0, string A_1, string A_2, string A_3)
	{
		code = A_0;
		message = A_1;
		source = A_2;
		details = A_3;
		Changed?.Invoke(this, new EventArgs());
	}

	/// <summary>
	/// Details keep their earlier value, so details from a previous Update still win in Details and
	/// ToString.
	/// </summary>
	public virtual void UpdateWithoutDetails(int A_0, string A_1, string A_2)
	{
		code = A_0;
		message = A_1;
		source = A_2;
		Changed?.Invoke(this, new EventArgs());
	}

	public void Report(int A_0, string A_1)
	{
		UpdateWithoutDetails(A_0, A_1, "");
	}

	public void CopyFrom(ErrorInfo A_0)
	{
		// Reads the raw details field, so empty details stay empty instead of taking the message.
		Update(A_0.code, A_0.message, A_0.Source, A_0.details);
	}

	public void ReportInvalidOperation(InvalidOperationException A_0)
	{
		// Code is GeneralFailure; source holds the innermost exception's full text.
		UpdateWithoutDetails(-999999, A_0.Message, A_0.GetBaseException().ToString());
	}

	public void ReportIoError(IOException A_0)
	{
		UpdateWithoutDetails(-999999, A_0.Message, A_0.GetBaseException().ToString());
	}

	public void ReportException(Exception A_0)
	{
		UpdateWithoutDetails(-999999, A_0.Message, A_0.GetBaseException().ToString());
	}

	public override string ToString()
	{
		if (!string.IsNullOrEmpty(details))
		{
			return details;
		}
		// Example: message "Missing", source "load", code -999997 gives
		// "Missing\r\nload(-999997)".
		return Message + "\r\n" + Source + "(" + Code + ")";
	}

	protected virtual void Release(bool A_0)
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
