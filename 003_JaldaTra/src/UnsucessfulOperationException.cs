namespace JaldaTra;

/// <summary>
/// A startup operation that failed; MainWindow shows it in the error dialog.
/// </summary>
public class UnsucessfulOperationException : Exception
{
	public UnsucessfulOperationException(string message) : base(message)
	{
	}
}
