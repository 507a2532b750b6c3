/*
 * Wraps one bool in the toolkit's ValueChangedMessage, whose Value property returns the flag
 * passed to the constructor.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace dalbeNia.wpf.IxneZo.Messages;

class IsBusyMessage(bool isBusy) : ValueChangedMessage<bool>(isBusy);
