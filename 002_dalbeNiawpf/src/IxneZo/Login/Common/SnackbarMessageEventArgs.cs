/*
 * Immutable payload holding a snackbar message and an optional duration, which is null when none
 * was given. Both are set once and read through GetMessage and GetDuration.
 */
namespace dalbeNia.wpf.IxneZo.Login.Common;

public class SnackbarMessageEventArgs
{
    private readonly string snackbarMessage;

    private readonly int? snackbarDuration;

    public SnackbarMessageEventArgs(string snackBarMessage, int? duration)
    {
        snackbarMessage = snackBarMessage;
        snackbarDuration = duration;
    }

    private string Message => snackbarMessage;

    private int? Duration => snackbarDuration;

    public string GetMessage() => Message;

    public int? GetDuration() => Duration;
}
