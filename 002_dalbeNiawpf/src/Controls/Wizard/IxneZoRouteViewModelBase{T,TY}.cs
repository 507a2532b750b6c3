using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Messaging;

using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard.Mappers;
using dalbeNia.wpf.IxneZo;
using dalbeNia.wpf.IxneZo.Common.Controls;
using dalbeNia.wpf.IxneZo.Common.Controls.IxneZoWizardFeedback;
using dalbeNia.wpf.IxneZo.Common.Controls.IxneZoWizardSummary;
using dalbeNia.wpf.IxneZo.Messages;

using MaterialDesignThemes.Wpf;

namespace dalbeNia.wpf.Controls.Wizard;

/// <summary>
/// Wizard base that gets a route worker of type T from the locator and fills the summary and done
/// pages from that worker's summary and feedback for parameters of type TY.
/// </summary>
public abstract class IxneZoRouteViewModelBase<T, TY> : IxneZoRouteViewModelBase where T : ScheduleMatcher<TY>
{
    private readonly IMessenger _messenger;

    protected IxneZoRouteViewModelBase(
        IValueFactory routeWorkLocator,
        IMessenger messenger,
        ISnackbarMessageQueue snackbarMessageQueue,
        IDispatcherHelper dispatcherHelper,
        IxneZo.ILocalizationService localizationService)
        : base(snackbarMessageQueue, dispatcherHelper, localizationService)
    {
        RouteWorker = routeWorkLocator.Create<T>();
        _messenger = messenger;
        // Dispose unregisters both handlers; until then every message of these types raises a
        // snackbar on this instance.
        _messenger.Register<ShowWizardSnackbarMessage>(this, OnShowSnackBarMessage);
        _messenger.Register<NetworkErrorMessage>(this, OnNetworkErrorMessage);
    }

    protected T RouteWorker
    {
        get;
        set;
    }

    protected abstract TY GetParameters();

    protected abstract TY GetCachedParameters();

    public override void Dispose()
    {
        _messenger.Unregister<ShowWizardSnackbarMessage>(this);
        _messenger.Unregister<NetworkErrorMessage>(this);
        base.Dispose();
    }

    protected virtual async Task OnNavigatedToSummaryPage()
    {
        var summaryPage = GetPage<IxneZoSummaryPageViewModel>();
        summaryPage.SummaryContent = await GetSummaryContent();
    }

    protected virtual async Task OnNavigatedToDonePage()
    {
        var donePage = GetPage<IxneZoDonePageViewModel>();
        // The task only begins at feedback.Start below, so Finished is subscribed first and its
        // completion cannot go unobserved.
        var feedback = new WizardFeedbackControlViewModel(RouteWorker.Resolve(GetParameters(), GetCachedParameters()));
        feedback.Finished += OnFeedbackFinished;
        donePage.FeedbackContent = feedback;

        // Get summary
        var summary = await GetSummaryContent();
        donePage.SummaryContent = summary;

        // The loading bar and IsFeedbackDone are set before Start, and OnFeedbackFinished reverses
        // both.
        donePage.IsLoadingBarVisible = true;
        IsFeedbackDone = false;
        feedback.Start();
    }

    protected virtual Task<IxneZoWizardSummaryControlViewModel> GetSummaryContent() =>
        Task.FromResult(RouteWorker.FindMatches(GetParameters(), GetCachedParameters()).ToSummaryContent());

    protected override async Task PageChanged(IxneZoWizardPageBase? previousPage = null)
    {
        // Cancel any ongoing snackbar messaging
        CloseSnackbar();

        switch (CurrentPage)
        {
            case IxneZoSummaryPageViewModel:
                await OnNavigatedToSummaryPage();
                break;
            case IxneZoDonePageViewModel:
                await OnNavigatedToDonePage();
                break;
        }

        // Run the OnPageChanged for the default handling
        await OnPageChanged(previousPage);
    }

    private void OnNetworkErrorMessage(object recipient, NetworkErrorMessage message)
    {
        ShowSnackbar(message.Message);
    }

    private void OnShowSnackBarMessage(object recipient, ShowWizardSnackbarMessage message)
    {
        ShowSnackbar(message.Message);
    }

    private void OnFeedbackFinished(object? sender, bool e)
    {
        IsFeedbackDone = true;

        // Disable the loading bar on the feedback page
        var donePage = GetPage<IxneZoDonePageViewModel>();
        donePage.IsLoadingBarVisible = false;

        // Update summary
        donePage.SummaryContent = GetSummaryContent().Result;
    }
}
