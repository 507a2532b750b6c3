/// <summary>
/// An application update that failed, with a message fit to show the user; thrown by
/// Infrastructure's AppUpdater and shown by the update screen.
/// </summary>
public class UpdateException(string message, Exception innerException) : Exception(message, innerException);
