/*
 * Wraps a MaterialDesign snackbar message queue for view models and exposes whether a snackbar is
 * active, plus its text, as observable properties. ShowSnackbar(message) marks the snackbar
 * active, then uses the dispatcher helper with the application dispatcher to call the duration
 * overload with the default duration. That overload updates the text, builds a close icon once,
 * and enqueues the message. The icon's action runs the close command, which clears the active flag
 * and the text.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MaterialDesignThemes.Wpf;
using JaldaTra.Presentation;
using SharpVectors.Converters;

namespace dalbeNia.wpf.Common
{
  public partial class SnackbarController : ObservableObject
  {
    private readonly MaterialDesignThemes.Wpf.ISnackbarMessageQueue _snackbarMessageQueue;
    private readonly IDispatcherHelper _dispatcherHelper;
    private SharpVectors.Converters.SvgBitmap _actionContent;
    [ObservableProperty] private bool _isSnackbarActive;
    [ObservableProperty] private string _snackbarMessage;

    public SnackbarController(MaterialDesignThemes.Wpf.ISnackbarMessageQueue snackbarMessageQueue,
      IDispatcherHelper dispatcherHelper)
    {
      _snackbarMessageQueue = snackbarMessageQueue;
      _dispatcherHelper = dispatcherHelper;
    }

    public SnackbarController(IDispatcherHelper dispatcherHelper)
    {
      // With DiscardDuplicates set, a message equal to one already queued is not queued again.
      _snackbarMessageQueue = new MaterialDesignThemes.Wpf.SnackbarMessageQueue {DiscardDuplicates = true};
      _dispatcherHelper = dispatcherHelper;
    }

    /// <summary>
    /// Both dependencies stay null. ShowSnackbar(message) then returns right after setting the
    /// flag, and the duration overload returns before enqueuing.
    /// </summary>
    protected SnackbarController() : this(null, null)
    {
    }

    public MaterialDesignThemes.Wpf.ISnackbarMessageQueue SnackbarMessageQueue => _snackbarMessageQueue;

    [RelayCommand]
    public void CloseSnackbar()
    {
      IsSnackbarActive = false;
      SnackbarMessage = string.Empty;
    }

    public void ShowSnackbar(string message)
    {
      IsSnackbarActive = true;
      if (_dispatcherHelper == null)
      {
        return;
      }

      _dispatcherHelper.InvokeIfRequired(
        System.Windows.Application.Current.Dispatcher,
        () => { ShowSnackbar(message, JaldaTra.Presentation.UserInterfaceConstants.DefaultSnackbarDuration); });
    }

    public void ShowSnackbar(string message, double duration)
    {
      // The text is replaced only when it differs ignoring case and a snackbar is already active.
      // For example, a direct call while inactive keeps the old text.
      if (!message.Equals(SnackbarMessage, StringComparison.InvariantCultureIgnoreCase) && IsSnackbarActive)
      {
        SnackbarMessage = message;
      }

      if (SnackbarMessageQueue == null)
      {
        return;
      }

      // The 14×14 icon is created on the first enqueue and reused for every later message.
      if (_actionContent == null)
      {
        var closeIconLocation = new Uri("pack://application:,,,/dalbenia.wpf;component/Resources/IxneZo/Icons/close.svg");
        _actionContent = new SharpVectors.Converters.SvgBitmap()
        {
         MaxWidth = 14,
         MaxHeight = 14,
         UriSource = closeIconLocation 
        };
      }

      try
      {
        SnackbarMessageQueue.Enqueue(message, _actionContent, _ => CloseSnackbarCommand.Execute(new Func<Action>(() => SetSnackbarInactive)), null,
          false, false, TimeSpan.FromSeconds(duration));
      }
      catch (InvalidOperationException)
      {
        return;
      }
    }

    private void SetSnackbarInactive()
    {
      IsSnackbarActive = false;
    }
  }
}
