/*
 * Immutable message that carries snackbar text, an eternal flag and an optional display duration.
 */
namespace dalbeNia.wpf.IxneZo.Messages;

using System;
using JaldaTra.Presentation;

public sealed class ShowSnackbarMessage
{
    private readonly string _message;
    private readonly bool _isEternal;
    private readonly TimeSpan? _duration;

    public ShowSnackbarMessage(
        string message,
        bool isEternal,
        TimeSpan? duration)
    {
        // A null message throws ArgumentNullException, while a null duration is stored as given.
        _message = message ?? throw new ArgumentNullException(nameof(message));
        _isEternal = isEternal;
        _duration = duration;
    }

    public ShowSnackbarMessage(
        string message)
    {
        _message = message ?? throw new ArgumentNullException(nameof(message));
        _isEternal = false;
        // The one-argument form is never eternal and uses the default duration constant, read as
        // seconds.
        _duration = TimeSpan.FromSeconds(UserInterfaceConstants.DefaultSnackbarDuration);
    }

    public string Message => _message;

    public bool IsEternal => _isEternal;

    public TimeSpan? Duration => _duration;
}
