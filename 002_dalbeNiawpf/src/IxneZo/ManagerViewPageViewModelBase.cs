using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Messages;
using JaldaTra.Presentation;
using JaldaTra.Shared;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace dalbeNia.wpf.IxneZo
{
    /// <summary>
    /// A base view model for pages in the manager window.
    /// </summary>
    public abstract partial class ManagerViewPageViewModelBase : LocalizableObservableValidator
    {
        /// <summary>
        /// The localization service.
        /// </summary>
        protected ILocalizationService LocalizationService;

        /// <summary>
        /// The page id.
        /// </summary>
        private readonly Guid _pageId;

        /// <summary>
        /// The lock object.
        /// </summary>
        private readonly object _refreshLock = new object();

        /// <summary>
        /// The page number for the grid.
        /// </summary>
        private int _gridPage = 1;

        /// <summary>
        /// The search text for the grid.
        /// </summary>
        private string _gridSearchText = String.Empty;

        /// <summary>
        /// The total count.
        /// </summary>
        [ObservableProperty]
        int _totalCount;

        /// <summary>
        /// The current grid page size.
        /// </summary>
        [ObservableProperty]
        int _gridPageSize = UserInterfaceConstants.DefaultGridPageSize;

        /// <summary>
        /// Indicates if the next page is enabled.
        /// </summary>
        [ObservableProperty]
        bool _isNextButtonEnabled;

        /// <summary>
        /// Indicates if the previous page is enabled.
        /// </summary>
        [ObservableProperty]
        bool _isPreviousButtonEnabled;

        /// <summary>
        /// The paginator label.
        /// </summary>
        [ObservableProperty]
        string _paginatorLabel = CommonStrings.PaginatorLabel + " ";

        /// <summary>
        /// The paginator first page tool tip.
        /// </summary>
        [ObservableProperty]
        private string _paginatorFirstPageToolTip = CommonStrings.Paginator_FirstPageToolTip;

        /// <summary>
        /// The paginator next page tool tip.
        /// </summary>
        [ObservableProperty]
        private string _paginatorNextPageToolTip = CommonStrings.Paginator_NextPageToolTip;

        /// <summary>
        /// The paginator previous page tool tip.
        /// </summary>
        [ObservableProperty]
        private string _paginatorPreviousPageToolTip = CommonStrings.Paginator_PreviousPageToolTip;

        /// <summary>
        /// The paginator last page tool tip.
        /// </summary>
        [ObservableProperty]
        private string _paginatorLastPageToolTip = CommonStrings.Paginator_LastPageToolTip;

        /// <summary>
        /// The text shown when no grid data is available.
        /// </summary>
        [ObservableProperty]
        string _noGridDataAvailableText = String.Empty;

        /// <summary>
        /// The clear search criteria header.
        /// </summary>
        [ObservableProperty]
        string _clearSearchCriteriaHeader = String.Empty;

        /// <summary>
        /// The search hint text.
        /// </summary>
        [ObservableProperty]
        string _searchHintText = CommonStrings.Search;

        /// <summary>
        /// The grid loading text.
        /// </summary>
        [ObservableProperty]
        string _gridLoadingText = SharedStrings.Loading;
        /// <summary>
        /// Constructor
        /// </summary>
        protected ManagerViewPageViewModelBase(IMessenger messenger, ILocalizationService localizationService, Guid pageId) : base(messenger, localizationService)
        {
            LocalizationService = localizationService;

            // These registrations use this page as the recipient. They are removed in
            // Dispose(bool), so a page that is not disposed keeps receiving refresh messages.
            Messenger.Register<RefreshMessage>(this, OnRefreshMessage);
            Messenger.Register<StartRefreshMessage>(this, OnStartRefreshMessage);

            _pageId = pageId;
            // Constructing a page makes it the current page for the static CurrentPageId, which
            // replaces the previous page's id.
            CurrentPageId = pageId;

            IsBusyChanged += OnIsBusyChanged;
        }

        /// <summary>
        /// The current page id.
        /// </summary>
        public static Guid CurrentPageId { get; set; }

        /// <summary>
        /// The page id.
        /// </summary>
        public Guid PageId => _pageId;

        /// <summary>
        /// The page number for the grid.
        /// </summary>
        protected int GridPage
        {
            get => _gridPage;
            private set
            {
                // This setter raises no change notification, so bindings are not told when the
                // page number changes. Only the paging commands below set it.
                if (_gridPage == value) return;
                _gridPage = value;
            }
        }

        /// <summary>
        /// The search text for the grid.
        /// </summary>
        protected string GridSearchText
        {
            get => _gridSearchText;
            set
            {
                if (_gridSearchText == value) return;
                _gridSearchText = value;
            }
        }

        /// <summary>
        /// The lock object.
        /// </summary>
        protected object RefreshLock => _refreshLock;

        /// <summary>
        /// Moves to the next page.
        /// </summary>
        /// <returns></returns>
        public virtual Task GoToNextPage()
        {
            // The default does nothing. Derived pages override it to move forward.
            return Task.CompletedTask;
        }

        /// <summary>
        /// Moves to the previous page.
        /// </summary>
        /// <returns></returns>
        public virtual Task GoToPreviousPage()
        {
            // The default does nothing. Derived pages override it to move back.
            return Task.CompletedTask;
        }

        /// <summary>
        /// Updates the localization.
        /// </summary>
        public override void UpdateLocalization()
        {
            SearchHintText = CommonStrings.Search;
            PaginatorLabel = CommonStrings.PaginatorLabel;
            GridLoadingText = SharedStrings.Loading;
            PaginatorFirstPageToolTip = CommonStrings.Paginator_FirstPageToolTip;
            PaginatorNextPageToolTip = CommonStrings.Paginator_NextPageToolTip;
            PaginatorPreviousPageToolTip = CommonStrings.Paginator_PreviousPageToolTip;
            PaginatorLastPageToolTip = CommonStrings.Paginator_LastPageToolTip;

            // Raised so that bindings on CurrentLanguage re-evaluate after a language switch.
            OnPropertyChanged(nameof(CurrentLanguage));
        }

        /// <summary>
        /// Disposes the object.
        /// </summary>
        public override void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the object.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // When called with false, nothing is released. Unsubscribing happens only on an
            // explicit Dispose.
            if (!disposing) return;
            Messenger.Unregister<RefreshMessage>(this);
            Messenger.Unregister<StartRefreshMessage>(this);
            IsBusyChanged -= OnIsBusyChanged;
        }

        /// <summary>
        /// Called when the is busy indicator value has been changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnIsBusyChanged(object? sender, IsBusyChangedEventArgs e)
        {
            // IsBusy is mirrored locally and broadcast so the rest of the app can reflect the busy
            // state.
            IsBusy = e.IsBusy;
            Messenger.Send(new IsBusyMessage(e.IsBusy));
        }

        /// <summary>
        /// Called when a start refresh message has been received.
        /// </summary>
        /// <param name="recipient"></param>
        /// <param name="message"></param>
        private void OnStartRefreshMessage(object recipient, StartRefreshMessage message)
        {
            // CurrentPageId is static and shared by every page, so only the page whose id was last
            // assigned to it answers a start refresh request. The other instances ignore it.
            if (CurrentPageId != _pageId)
            {
                return;
            }

            // StartNew returns a Task<Task>, which is discarded. The completion message is sent
            // only after the inner Refresh await finishes, not when the outer task starts. The
            // refresh runs on the current task scheduler, normally the thread pool, so Refresh may
            // run off the UI thread.
            _ = Task.Factory.StartNew(async () =>
            {
                await Refresh();
                Messenger.Send(new RefreshCompleteMessage());
            });
        }

        /// <summary>
        /// Called when a refresh message has been received
        /// </summary>
        /// <param name="recipient">the recepient.</param>
        /// <param name="message"></param>
        private async void OnRefreshMessage(object recipient, RefreshMessage message)
        {
            // Unlike the start refresh handler, this does not check the page id. Every registered
            // page refreshes, and each one sends its own RefreshCompleteMessage, so listeners can
            // receive several completions for one request.
            await Refresh();
            Messenger.Send(new RefreshCompleteMessage());
        }

        /// <summary>
        /// Called when the grid page number has been changed.
        /// </summary>
        /// <param name="page"></param>
        [RelayCommand]
        void GridPageNumberChanged(int page)
        {
            // A repeat of the current page number is ignored so that the grid is not reloaded for
            // nothing.
            if (GridPage == page) return;
            GridPage = page;
            // The refresh is not awaited, so the command returns before the new data has loaded.
            _ = Refresh();
        }

        /// <summary>
        /// The command invoked to move to the next grid page.
        /// </summary>
        [RelayCommand]
        private async Task GoToNextGridPage()
        {
            await GoToNextPage();
        }

        /// <summary>
        /// The command invoked to move to the previous grid page.
        /// </summary>
        [RelayCommand]
        private async Task GoToPreviousGridPage()
        {
            await GoToPreviousPage();
        }

        /// <summary>
        /// Called when the grid page size has been changed.
        /// </summary>
        /// <param name="pageSize"></param>
        [RelayCommand]
        void GridPageSizeChanged(int pageSize)
        {
            // A repeat of the current page size is ignored. The page number is left as it is when
            // the size changes.
            if (GridPageSize == pageSize) return;
            GridPageSize = pageSize;
            _ = Refresh();
        }

        /// <summary>
        /// Called when the grid page and page size have been changed.
        /// </summary>
        /// <param name="changed"></param>
        [RelayCommand]
        void GridPageAndPageSizeChanged(PageAndPageSizeChanged changed)
        {
            // Both values are compared so that a combined change refreshes only once. If nothing
            // differs, no refresh happens.
            if (GridPageSize == changed.PageSize && GridPage == changed.Page) return;
            GridPage = changed.Page;
            GridPageSize = changed.PageSize;
            _ = Refresh();
        }

        /// <summary>
        /// Refreshes the page.
        /// </summary>
        public abstract Task Refresh();
    }
}
