/*
 * Base class for validating view models that re-apply their localization whenever a
 * LanguageChangedMessage arrives on the messenger. The constructor subscribes to that message and
 * Dispose unsubscribes, so each subclass supplies UpdateLocalization and must be disposed to stop
 * receiving language changes.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.IxneZo;
using JaldaTra.Application.Common;

namespace dalbeNia.wpf.Common;

public abstract class LocalizableObservableValidator : ObservableValidatorBase, IDisposable
{
    private readonly ILocalizationService _localizationService;

    protected LocalizableObservableValidator(IMessenger messenger,
        ILocalizationService localizationService)
    {
        _localizationService = localizationService;
        // Must be set before the Register call below, which reads this property.
        this.Messenger = messenger;

        Messenger.Register<LanguageChangedMessage>(this, OnLanguageChangedMessage);
    }

    public Language CurrentLanguage => _localizationService.GetSelectedLanguage();

    public abstract void UpdateLocalization();

    protected IMessenger Messenger { get; }

    public void RefreshCulture() => _localizationService.RefreshCulture();

    public virtual void Dispose()
    {
        Messenger.Unregister<LanguageChangedMessage>(this);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Ignores the message contents; the subclass reads the new language through CurrentLanguage
    /// instead.
    /// </summary>
    private void OnLanguageChangedMessage(object recipient, LanguageChangedMessage message) =>
        UpdateLocalization();
}
