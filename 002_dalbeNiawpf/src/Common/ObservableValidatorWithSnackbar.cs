/*
 * Base view model that adds snackbar support to a localizable validator by handing all snackbar
 * state and actions to a private SnackbarController built in each constructor. Derived view models
 * call ShowSnackbar or CloseSnackbar. Views bind IsSnackbarActive, SnackbarMessage and
 * CloseSnackbarCommand, which read and write the same controller, so code and bindings share one
 * state. The three-argument constructor uses the default weak-reference messenger, and the
 * four-argument one takes a messenger from the caller.
 */
using dalbeNia.wpf.IxneZo;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using MaterialDesignThemes.Wpf;

namespace dalbeNia.wpf.Common;

public class ObservableValidatorWithSnackbar : LocalizableObservableValidator
{
    protected readonly IDispatcherHelper DispatcherHelper;

    private readonly SnackbarController _snackbarController;

    public ObservableValidatorWithSnackbar(
        ISnackbarMessageQueue? snackbarMessageQueue,
        IDispatcherHelper? dispatcherHelper,
        ILocalizationService? localizationService)
        : base(WeakReferenceMessenger.Default, localizationService)
    {
        // Stored as given: the protected parameterless constructor passes null here, so derived
        // classes cannot assume DispatcherHelper is set.
        DispatcherHelper = dispatcherHelper!;
        _snackbarController = new SnackbarController(snackbarMessageQueue, dispatcherHelper);
    }

    public ObservableValidatorWithSnackbar(
        ISnackbarMessageQueue? snackbarMessageQueue,
        IDispatcherHelper? dispatcherHelper,
        IMessenger? messenger,
        ILocalizationService? localizationService) : base(messenger, localizationService)
    {
        DispatcherHelper = dispatcherHelper!;
        _snackbarController = new SnackbarController(snackbarMessageQueue, dispatcherHelper);
    }

    /// <summary>
    /// Chains to the three-argument constructor with every dependency null, so the controller is
    /// also built with a null queue and dispatcher.
    /// </summary>
    protected ObservableValidatorWithSnackbar() : this(null, null, null)
    {
    }

    public bool IsSnackbarActive
    {
        get => _snackbarController.IsSnackbarActive;
        set => _snackbarController.IsSnackbarActive = value;
    }

    public string SnackbarMessage
    {
        get => _snackbarController.SnackbarMessage;
        set => _snackbarController.SnackbarMessage = value;
    }

    public IRelayCommand CloseSnackbarCommand => _snackbarController.CloseSnackbarCommand;

    public override void UpdateLocalization()
    {
    }

    protected void CloseSnackbar()
    {
        _snackbarController.CloseSnackbar();
    }

    protected void ShowSnackbar(string message)
    {
        _snackbarController.ShowSnackbar(message);
    }

    /// <summary>
    /// The duration goes to the controller unchanged, and the controller decides what unit it is
    /// in.
    /// </summary>
    protected void ShowSnackbar(string message, double duration)
    {
        _snackbarController.ShowSnackbar(message, duration);
    }
}
