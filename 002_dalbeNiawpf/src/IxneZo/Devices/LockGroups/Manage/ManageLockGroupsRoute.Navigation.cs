/*
 * Runs the lock group management wizard: an edit page, then a summary page, then a done page that
 * runs the job. Wizard parameters come from the manage page's initial, added, deleted and updated
 * entity collections. CacheData stores a snapshot of them, and the done page passes the route
 * worker both a fresh read and that snapshot. On the done page a feedback control is built, the
 * summary is attached, and the job is awaited. OnFeedbackFinished then marks feedback as done and
 * hides the loading bar.
 */
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Common.Controls.IxneZoWizardFeedback;
using dalbeNia.wpf.IxneZo.Common.Controls.IxneZoWizardSummary;
using MaterialDesignThemes.Wpf;
using JaldaTra.Presentation;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace dalbeNia.wpf.IxneZo.Devices.LockGroups.Manage
{
    public partial class ManageLockGroupsRoute : IxneZoRouteViewModelBase<LockGroupSyncer, ManageLockGroupsRouteParameters>
    {
        /// <summary>
        /// Supplies the two step view models returned by GetWizardSteps.
        /// </summary>
        private readonly IViewModelLocator _viewModelLocator;
        /// <summary>
        /// Holds the snapshot taken by CacheData and stays null until CacheData runs.
        /// </summary>
        private ManageLockGroupsRouteParameters? _cachedParameters;

        public ManageLockGroupsRoute(
            IValueFactory routeWorkLocator,
            IViewModelLocator viewModelLocator,
            IMessenger messenger,
            ISnackbarMessageQueue snackbarMessageQueue,
            IDispatcherHelper dispatcherHelper,
            ILocalizationService localizationService) : base(routeWorkLocator, messenger, snackbarMessageQueue, dispatcherHelper, localizationService)
        {
            _viewModelLocator = viewModelLocator;
        }

        public override void CacheData()
        {
            // Later edits on the manage page do not change this snapshot, so it can differ from a
            // fresh GetParameters result.
            _cachedParameters = GetParameters();
        }

        /// <summary>
        /// Reads the manage page again on every call, so the result always reflects its current
        /// collections.
        /// </summary>
        protected override ManageLockGroupsRouteParameters GetParameters()
        {
            var manageLockGroupsPageViewModel = GetPage<ManageLockGroupsPageViewModel>();

            return new ManageLockGroupsRouteParameters(
                manageLockGroupsPageViewModel.InitialEntities,
                manageLockGroupsPageViewModel.AddedEntities,
                manageLockGroupsPageViewModel.DeletedEntities,
                manageLockGroupsPageViewModel.UpdatedEntities);
        }

        protected override ManageLockGroupsRouteParameters GetCachedParameters()
        {
            // Requires CacheData to have run first, because the null-forgiving operator would
            // otherwise hand back null.
            return _cachedParameters!;
        }

        protected override async Task OnNavigatedToDonePage()
        {
            var summaryViewModel = GetPage<IxneZoDonePageViewModel>();
            summaryViewModel.UserGuide = UserInterfaceConstants.LockGroupsWizardUserGuide;

            // Calling Resolve here starts the job before the summary is built and before
            // Start is awaited.
            var feedbackViewModel = new WizardFeedbackControlViewModel(RouteWorker.Resolve(GetParameters(), GetCachedParameters()));

            feedbackViewModel.FeedbackNoteStyled = TextBuilder.Create().AddPlainText(LockGroupsStrings.ManageLockGroupsProgrammingInfoNote).ToReadOnlyList();

            // The handler is attached before Start is awaited, so a job that finishes during Start
            // still reaches OnFeedbackFinished.
            feedbackViewModel.Finished += OnFeedbackFinished;

            summaryViewModel.FeedbackContent = feedbackViewModel;

            summaryViewModel.SummaryContent = await GetSummaryContent();

            // The flag is reset before each run so that an earlier run's true value does not carry
            // over.
            IsFeedbackDone = false;

            await feedbackViewModel.Start();
        }

        protected override async Task OnNavigatedToSummaryPage()
        {
            var informationBannerSummaryPageViewModel = GetPage<InformationBannerSummaryPageViewModel>();

            informationBannerSummaryPageViewModel.SummaryContent = await GetSummaryContent();
            informationBannerSummaryPageViewModel.IsInformationBannerVisible = true;
            // The banner shows the same note as the done page's feedback note, as a single styled
            // text.
            informationBannerSummaryPageViewModel.InformationBannerStyledContent = [new JaldaTra.Application.Common.StyledText(LockGroupsStrings.ManageLockGroupsProgrammingInfoNote)];
        }

        protected override List<IxneZoWizardPageBase> GetWizardSteps()
        {
            // The order of this list is the order of the steps: the edit page first, then the
            // summary page.
            return
            [
                _viewModelLocator.Resolve<ManageLockGroupsPageViewModel>(),
                _viewModelLocator.Resolve<ManageLockGroupsSummaryPageViewModel>()
            ];
        }

        protected override async Task OnPageChanged(IxneZoWizardPageBase? previousPage = null)
        {
            // Only the manage page is initialised on a page change, and other pages are left as
            // they are.
            if (CurrentPage is ManageLockGroupsPageViewModel mdlepvm)
            {
                await InitializePage<ManageLockGroupsPageViewModel>();
            }
        }

        /// <summary>
        /// The bool argument from the feedback control is not used here.
        /// </summary>
        private void OnFeedbackFinished(object? sender, bool e)
        {
            this.IsFeedbackDone = true;
            this.GetPage<IxneZoDonePageViewModel>().IsLoadingBarVisible = false;
        }
    }
}
