/*
 * Drives a multi-page wizard whose pages come from a derived class. InitializeRoute builds the
 * page list in a fixed order: the step pages, then one summary page, then a done page last. The
 * CurrentPage setter is the single point of navigation; the commands only choose a target page and
 * hand it to the setter. The setter may validate and refuse a move, then refreshes every page's
 * icon and enabled state through SelectionChanged. Leaving the route goes through CanWindowClose,
 * which asks before discarding edits, and is reported to the host through the route events.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo;
using dalbeNia.wpf.IxneZo.Common.Dialogs;
using dalbeNia.wpf.IxneZo.Common.Dialogs.ConfirmationDialog;
using MaterialDesignThemes.Wpf;
using JaldaTra.Application.Common.Wizards;
using JaldaTra.Presentation;

namespace dalbeNia.wpf.Controls.Wizard
{
    public abstract partial class IxneZoRouteViewModelBase : ObservableValidatorWithSnackbar
    {
        #region Fields
        private readonly ISnackbarMessageQueue _snackbarMessageQueue;

        /// <summary>
        /// The toolkit generates the public IsFeedbackDone property, with change notification, from
        /// this field.
        /// </summary>
        [ObservableProperty]
        private bool _isFeedbackDone;

        private bool _isEditMode;
        /// <summary>
        /// Stays false while InitializeRoute fills Pages, so the first CurrentPage assignment does
        /// not run SelectionChanged on a half-built list.
        /// </summary>
        private bool _isPageGenerationDone;

        /// <summary>
        /// Set only by EnableControls; until then ToChangeSummary does nothing.
        /// </summary>
        private bool _canGoToSummaryPage;
        /// <summary>
        /// Index of the last page actually shown; the setter reads it to tell a step back from the
        /// summary apart from a forward move.
        /// </summary>
        private int _previousPageIndex;
        private bool _isWizardCancelInProgress;
        private IxneZoWizardPageBase _currentPage;
        private IxneZoWizardPageBase _previousPage;
        private IxneZoWizardPageBase _navigationTargetPage;
        #endregion

        #region Events
        /// <summary>
        /// Raised after the discard check passes, by GoToPreviousPage on the first page or by
        /// RaiseRouteStartFromBeginning.
        /// </summary>
        public event EventHandler RouteStartFromBeginning;

        public event EventHandler RouteCancelled;

        /// <summary>
        /// Raised by WizardClosed, while WizardCloseRequested is raised by FinishRoute after the
        /// current page validates.
        /// </summary>
        public event EventHandler RouteFinished;

        public event EventHandler WizardCloseRequested;
        #endregion

        #region Protected methods
        protected IxneZoRouteViewModelBase(ISnackbarMessageQueue snackbarMessageQueue,
            IDispatcherHelper dispatcherHelper, ILocalizationService localizationService) : base(snackbarMessageQueue, dispatcherHelper, localizationService)
        {
            _snackbarMessageQueue = snackbarMessageQueue;

            // GoToNextPage can only run when not busy, so every busy change must make the command
            // query its CanExecute again.
            IsBusyChanged += (_, _) =>
            {
                GoToNextPageCommand.NotifyCanExecuteChanged();
            };
        }

        /// <summary>
        /// Passes nulls for every dependency, so the snackbar queue and the services are null in
        /// this form.
        /// </summary>
        protected IxneZoRouteViewModelBase() : this(null, null, null)
        {
        }
        #endregion

        #region Properties
        public ISnackbarMessageQueue SnackbarMessageQueue => _snackbarMessageQueue;

        public bool IsEditMode
        {
            get => _isEditMode;
            set => _isEditMode = value;
        }

        /// <summary>
        /// The summary page swaps the next button's automation id, so UI tests can find it under a
        /// different name there.
        /// </summary>
        public string NextButtonAutomationId =>
            CurrentPage is IxneZoSummaryPageViewModel
                ? "DoWorkButton"
                : "NextButton";

        public int PreviousPageIndex
        {
            get => _previousPageIndex;
            set => _previousPageIndex = value;
        }

        public IxneZoWizardPageBase CurrentPage
        {
            get => _currentPage;

            set
            {
                // Recorded before any check, so it changes even when the move is refused below.
                _previousPage = _currentPage;
            
                // Kept non-null only while this setter runs, so overrides of CanGoToNextPage can
                // see where the move is going.
                NavigationTargetPage = value;

                // Once the done page is showing, every move is refused.
                if (_currentPage is IxneZoDonePageViewModel)
                {
                    NavigationTargetPage = null;
                    return;
                }

                var pageIndex = Pages.IndexOf(value);

                if (IsEditMode)
                {
                    // Example: summary at index 5 (PreviousPageIndex 5), target 2; 2 < 5 counts as
                    // back from summary and skips validation. Any other edit-mode move must pass
                    // CanGoToNextPage first.
                    var isBackFromSummary = _currentPage is IxneZoSummaryPageViewModel && pageIndex < PreviousPageIndex;

                    if (!isBackFromSummary && !CanGoToNextPage())
                    {
                        NavigationTargetPage = null;
                        return;
                    }
                }

                _currentPage =  value;

                NavigationTargetPage = null;

                OnPropertyChanged(nameof(CurrentPage));
                OnPropertyChanged(nameof(NextButtonAutomationId));

                // Fire-and-forget: the setter returns before the page-change work and the icon
                // refresh are done.
                SelectionChanged(_previousPage);

                // Only reached after a move succeeds, so a refused move keeps the old index.
                PreviousPageIndex = pageIndex;
            }
        }

        public ObservableCollection<IxneZoWizardPageBase> Pages { get; set; } = new ObservableCollection<IxneZoWizardPageBase>();

        public bool IsWizardCancelInProgress
        {
            get => _isWizardCancelInProgress;
            private set => _isWizardCancelInProgress = value;
        }

        protected IxneZoWizardPageBase NavigationTargetPage
        {
            get => _navigationTargetPage;
            set => _navigationTargetPage = value;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Runs a page's Initialize at most once; pages already flagged as initialized are left
        /// alone.
        /// </summary>
        private static async Task InitializePage(IxneZoWizardPageBase page)
        {
            if (page.IsInitialized)
            {
                return;
            }

            page.PageState = IxneZoControlPageState.Initializing;
            await page.Initialize();
            page.IsInitialized = true;
        }

        /// <summary>
        /// Disposes every page that implements IDisposable before disposing this view model.
        /// </summary>
        public virtual Task AbortRouteExecution()
        {
            foreach (var disposable in Pages.OfType<IDisposable>())
            {
                disposable.Dispose();
            }

            Dispose();

            return Task.CompletedTask;
        }

        public async Task InitializeRoute()
        {
            _isPageGenerationDone = false;

            var wizardSteps = GetWizardSteps();

            // The done page is held back here so it can be appended after the summary page and
            // always be last.
            foreach (var wizardStep in wizardSteps.Where(x => x is not IxneZoDonePageViewModel))
            {
                Pages.Add(wizardStep);
            }

            if (IsEditMode)
            {
                var wizardPagesToUpdateDoneStates = Pages.ToList();

                // Select is deferred, so no Initialize call starts until Task.WhenAll enumerates
                // the tasks. The summary-button flag below is therefore set before any page
                // initializes.
                var tasks = wizardPagesToUpdateDoneStates.Select(InitializePage);

                wizardPagesToUpdateDoneStates.ForEach(x =>
                {
                    x.PageSettings.IsGoToSummaryButtonEnabled = true;
                });

                await Task.WhenAll(tasks);

                // wizardSteps also holds a done page supplied by GetWizardSteps, so that page is
                // enabled and flagged too.
                wizardSteps.ForEach(x =>
                {
                    x.IsEnabled = true;
                });

                wizardSteps.ForEach(x =>
                {
                    x.IsInitialized = true;
                });
            }
            else
            {
                // Throws if GetWizardSteps returns an empty list. Because _isPageGenerationDone is
                // still false, SelectionChanged returns at once for this assignment.
                CurrentPage = wizardSteps[0];
                CurrentPage.IsEnabled = true;
            }

            // Added only if the derived class supplied no summary page; its previous button is
            // hidden in edit mode.
            if (!Pages.OfType<IxneZoSummaryPageViewModel>().Any())
            {
                var summaryPage = new IxneZoSummaryPageViewModel
                {
                    IsVisible = true,
                    PageSettings = new IxneZoPageSettings
                    {
                        IsPreviousButtonVisible = !IsEditMode,
                    },
                    IsInitialized = true,
                    IsEditMode = IsEditMode,
                    IsEnabled = false
                };

                Pages.Add(summaryPage);
            }

            // SingleOrDefault throws if the derived steps contain more than one done page.
            var donePage = wizardSteps.SingleOrDefault(x => x is IxneZoDonePageViewModel);

            if (donePage == null)
            {
                donePage = new IxneZoDonePageViewModel
                {
                    IsEditMode = IsEditMode, 
                    IsEnabled = false,
                    IsVisible = true,
                    IsInitialized = true,
                    PageSettings = new IxneZoPageSettings
                    {
                        IsCancelButtonVisible = false,
                        IsPreviousButtonVisible = false,
                        IsNextButtonVisible = false,
                        IsFinishRouteButtonVisible = true
                    }
                };
            }

            Pages.Add(donePage);

            // From here on, page changes also refresh icons and enabled states.
            _isPageGenerationDone = true;

            await PageChanged();

            RegisterEvents();
        }

        public void EnableControls()
        {
            Pages[0].IsEnabled = true;

            _canGoToSummaryPage = true;
        }

        public void WizardClosed()
        {
            RouteFinished?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// True when no page reports an update, or when the done page is showing. Otherwise it asks
        /// the user to confirm discarding.
        /// </summary>
        public async Task<bool> CanWindowClose()
        {
            if (!Pages.Any(page => page.IsPageUpdated()))
            {
                return true;
            }

            if (CurrentPage is IxneZoDonePageViewModel)
            {
                return true;
            }

            // Returns false instead of opening a second dialog on the same host.
            if (DialogHost.IsDialogOpen(UserInterfaceConstants.WizardDialog))
            {
                return false;
            }

            var dialogViewModel = new ConfirmationDialogViewModel(UserInterfaceConstants.WizardDialog)
            {
                ConfirmButtonText = DialogStrings.DiscardChangesButton,
                Title = DialogStrings.DiscardChangesTitle,
                Description = new ActionItem
                {
                    IsError = false,
                    IsWarning = false,
                    Text = DialogStrings.DiscardWizardChangesDescription
                },
                CancelButtonText = DialogStrings.CancelButton,
            };

            // A null result or a non-bool result counts as declining.
            var canRaiseEvent = await DialogHost.Show(new ConfirmationDialog
            {
                DataContext = dialogViewModel,
            }, UserInterfaceConstants.WizardDialog) as bool? ?? false;

            return canRaiseEvent;
        }

        protected void OnShowSnackBarMessage(object recipient, string message)
        {
            ShowSnackbar(message);
        }

        [RelayCommand]
        protected virtual Task Abort() => AbortRouteExecution();

        [RelayCommand]
        protected virtual async Task Cancel()
        {
            var canRaiseEvent = await CanWindowClose();

            if (!canRaiseEvent) return;

            // Set before the event so handlers can tell a deliberate exit from other closes.
            IsWizardCancelInProgress = true;

            RouteCancelled?.Invoke(this, EventArgs.Empty);
        }
        
        [RelayCommand]
        protected virtual async Task FinishRoute()
        {
            if (!CanGoToNextPage()) return;

            WizardCloseRequested?.Invoke(this, EventArgs.Empty);
        }

        protected async Task RaiseRouteStartFromBeginning()
        {
            var canRaiseEvent = await CanWindowClose();

            if (!canRaiseEvent) return;

            IsWizardCancelInProgress = true;

            RouteStartFromBeginning?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void RegisterEvents()
        {
        }

        /// <summary>
        /// Validates only the current page. The snackbar message comes from this view model's own
        /// errors, and the generic text is used when there are none.
        /// </summary>
        protected virtual bool CanGoToNextPage()
        {
            var isValid = CurrentPage.ValidateAll(true, false);

            if (!isValid)
            {
                var errorMessage = GetErrors().FirstOrDefault()?.ErrorMessage;
                ShowSnackbar(string.IsNullOrEmpty(errorMessage) ? WizardCommonStrings.WizardValidationFailedSnackbar : errorMessage);
            }

            return isValid;
        }

        [RelayCommand(CanExecute = nameof(CanGoToPreviousPage))]
        protected virtual async Task GoToPreviousPage()
        {
            // On the first page the index is -1, and a page not in Pages gives -2. Both fall
            // through to the discard check and a restart of the route.
            var index = Pages.IndexOf(CurrentPage) - 1;

            if (index >= 0)
            {
                CurrentPage = Pages[index];
                return;
            }

            var canRaiseEvent = await CanWindowClose();

            if (!canRaiseEvent) return;

            IsWizardCancelInProgress = true;

            RouteStartFromBeginning?.Invoke(this, EventArgs.Empty);
        }

        protected T GetPage<T>() where T : IxneZoWizardPageBase
        {
            // Single throws when there is no page of type T or more than one.
            return Pages.OfType<T>().Single();
        }

        protected async Task InitializePage<T>() where T : IxneZoWizardPageBase
        {
            await InitializePage(GetPage<T>());
        }

        [RelayCommand(CanExecute = nameof(CanExecuteGoToNextPage))]
        private void GoToNextPage()
        {
            if (!CanGoToNextPage())
            {
                return;
            }

            // Example: with 5 pages and the last one current, index becomes 5, which equals Count,
            // so the page stays put.
            var index = Pages.IndexOf(CurrentPage) + 1;

            if (Pages.Count == index)
            {
                return;
            }

            CurrentPage = Pages[index];
        }

        /// <summary>
        /// Backward navigation is disabled once the done page is reached.
        /// </summary>
        private bool CanGoToPreviousPage()
        {
            return CurrentPage is not IxneZoDonePageViewModel;
        }

        [RelayCommand]
        private void ToChangeSummary()
        {
            if(!_canGoToSummaryPage) return;

            var page = GetPage<IxneZoSummaryPageViewModel>();

            var index = Pages.IndexOf(page);

            CurrentPage = Pages[index];
        }

        private bool CanExecuteGoToNextPage()
        {
            return !IsBusy;
        }

        /// <summary>
        /// Walks Pages in order. The current page gets the selected icon and is enabled. Later
        /// pages get the default icon and are disabled outside edit mode. Earlier pages get the
        /// done icon and stay enabled, except on the done page, where they are disabled.
        /// </summary>
        private async void SelectionChanged(IxneZoWizardPageBase previousPage = null)
        {
            if (!_isPageGenerationDone)
            {
                return;
            }

            await PageChanged(previousPage);

            var isCurrentPagePassed = false;

            foreach (var page in Pages)
            {
                if (ReferenceEquals(page, CurrentPage))
                {
                    page.IconState = WizardPageIconState.SelectedIcon;
                    isCurrentPagePassed = true;
                    page.IsEnabled = true;
                }
                else if (isCurrentPagePassed)
                {
                    page.IconState = WizardPageIconState.DefaultIcon;

                    if (!IsEditMode)
                    {
                        page.IsEnabled = false;
                    }
                }
                else if (CurrentPage is IxneZoDonePageViewModel)
                {
                    page.IconState = WizardPageIconState.DoneIcon;
                    page.IsEnabled = false;
                }
                else
                {
                    page.IconState = WizardPageIconState.DoneIcon;
                    page.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// Supplies the ordered step pages; it may include its own summary and done pages.
        /// </summary>
        protected abstract List<IxneZoWizardPageBase> GetWizardSteps();
        protected abstract Task OnPageChanged(IxneZoWizardPageBase previousPage = null);

        protected abstract Task PageChanged(IxneZoWizardPageBase previousPage = null);

        public abstract void CacheData();
        #endregion
    }
}
