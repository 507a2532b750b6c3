// Stand-in for the unserved MaterialDesignThemes.Wpf package, written from its callers in this
// repository (002 SnackbarController, UsersPageViewModel; 003 IoCConfig): a queue of snackbar
// messages.
namespace MaterialDesignThemes.Wpf;

public interface ISnackbarMessageQueue
{
    void Enqueue(object content);

    void Enqueue(object content, object? actionContent, Action<object?>? actionHandler, object? actionArgument,
        bool promote, bool neverConsiderToBeDuplicate, TimeSpan? durationOverride = null);
}
