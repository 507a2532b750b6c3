using CommunityToolkit.Mvvm.Messaging;

namespace dalbeNia.wpf.Common;

/// <summary>
/// Extensions for the <see cref="IMessenger"/>
/// </summary>
public static class IMessengerExtensions
{
    /// <summary>
    /// Works like the built in <see cref="IMessengerExtensions.Register{TRecipient,TMessage}(IMessenger,TRecipient, MessageHandler{TRecipient, TMessage})"/>-method, but unregisters the handler before actually registering it.
    /// <para>
    /// Use this method for view models and pages that may be recreated. Otherwise the messenger will be left with handlers to object that no longer exists, which in turn leaks memory and will dispatch messages to objects not wanting to receive such.
    /// </para>
    /// </summary>
    /// <typeparam name="T">The type of message.</typeparam>
    /// <param name="messenger">The messenger.</param>
    /// <param name="recipient">The recipient registering the handler</param>
    /// <param name="handler">The handler</param>
    public static void RegisterSafely<T>(this IMessenger messenger, string recipient, MessageHandler<object, T> handler) where T : class
    {
        // Must come before Register: re-registering an existing recipient and message type throws,
        // and unregistering afterwards would remove the new handler.
        messenger.Unregister<T>(recipient);
        messenger.Register<T>(recipient, handler);
    }
}
