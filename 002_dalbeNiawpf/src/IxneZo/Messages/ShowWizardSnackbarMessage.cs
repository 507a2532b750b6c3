/*
 * Immutable message with the same shape as ShowSnackbarMessage: text, an eternal flag and an
 * optional duration.
 */
namespace dalbeNia.wpf.IxneZo.Messages;

using System;
using JaldaTra.Presentation;

public sealed class ShowWizardSnackbarMessage
{
    private readonly string _message;
    private readonly bool _isEternal;
    private readonly TimeSpan? _duration;

    public ShowWizardSnackbarMessage(
        string message,
        bool isEternal,
        TimeSpan? duration)
    {
        // Null text is rejected with ArgumentNullException, while a null duration is accepted
        // unchanged.
        _message = message ?? throw new ArgumentNullException(nameof(message));
        _isEternal = isEternal;
        _duration = duration;
    }

    public ShowWizardSnackbarMessage(
        string message)
    {
        _message = message ?? throw new ArgumentNullException(nameof(message));
        _isEternal = false;
        // In the short form the message is never eternal, and
        // UserInterfaceConstants.DefaultSnackbarDuration is read as seconds.
        _duration = TimeSpan.FromSeconds(UserInterfaceConstants.DefaultSnackbarDuration);
    }

    public string Message => _message;

    public bool IsEternal => _isEternal;

    public TimeSpan? Duration => _duration;
}
