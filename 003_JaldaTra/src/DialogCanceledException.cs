namespace JaldaTra;

/// <summary>
/// A dialog the user cancelled; App drops it instead of showing an error.
/// </summary>
public class DialogCanceledException : OperationCanceledException
{
	public DialogCanceledException()
	{
	}

	public DialogCanceledException(string message) : base(message)
	{
	}
}
