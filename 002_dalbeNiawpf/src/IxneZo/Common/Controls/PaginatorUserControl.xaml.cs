/*
 * A WPF paging bar that tracks the current page, page size and total item count, and exposes
 * navigation commands and displayed-range values for binding. It raises events so the host can
 * load the requested page. The page count is worked out from ItemCount and ItemsPerPageValue each
 * time it is read. Setting CurrentPage, ItemCount or ItemsPerPageValue calls RefreshUiState, which
 * re-announces the commands and the item range. Each command getter builds a new RelayCommand, so
 * that re-announcement makes bindings pick up commands whose can-execute matches the new state.
 * Label and tooltip text come from dependency properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using MaterialDesignThemes.Wpf;

namespace dalbeNia.wpf.IxneZo.Common.Controls
{
    /// <summary>
    /// Interaction logic for PaginatorUserControl.xaml
    /// </summary>
    public partial class PaginatorUserControl : System.Windows.Controls.UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Pages are 1-based, and the control starts on page 1.
        /// </summary>
        private int _currentPage = 1;

        /// <summary>
        /// ItemCount must be strictly greater than this for the paginator to show: 25 items hide it
        /// and 26 show it.
        /// </summary>
        private const int MinPageSize = 25;
        private int itemCount;
        private bool isPaginatorVisible;
        /// <summary>
        /// Default page size used until the host sets ItemsPerPageValue.
        /// </summary>
        private int itemsPerPage = 50;
        /// <summary>
        /// Raised only when a page-size change leaves the current page number unchanged.
        /// </summary>
        public event EventHandler<int> ItemsPerPageChanged;
        /// <summary>
        /// Raised instead of ItemsPerPageChanged when a page-size change moves the current page.
        /// </summary>
        public event EventHandler<PageAndPageSizeChanged> PageAndItemsPerPageChanged;
        /// <summary>
        /// Carries the new 1-based page number after a navigation command runs.
        /// </summary>
        public event EventHandler<int> PageRequested;

        public PaginatorUserControl()
        {
            InitializeComponent();
        }

        public string ItemsPerPageLabel
        {
            get { return (string)GetValue(ItemsPerPageLabelProperty); }
            set { SetValue(ItemsPerPageLabelProperty, value); }
        }

        public string PreviousPageToolTip
        {
            get { return (string)GetValue(PreviousPageToolTipProperty); }
            set { SetValue(PreviousPageToolTipProperty, value); }
        }

        public string NextPageToolTip
        {
            get { return (string)GetValue(NextPageToolTipProperty); }
            set { SetValue(NextPageToolTipProperty, value); }
        }

        public string LastPageToolTip
        {
            get { return (string)GetValue(LastPageToolTipProperty); }
            set { SetValue(LastPageToolTipProperty, value); }
        }

        public string FirstPageToolTip
        {
            get { return (string)GetValue(FirstPageToolTipProperty); }
            set { SetValue(FirstPageToolTipProperty, value); }
        }

        /// <summary>
        /// First and last share their can-execute rule with previous and next, so they are enabled
        /// in exactly the same states.
        /// </summary>
        public bool CanGoToFirstPage
        {
            get
            {
                return CanGoToPreviousPage;
            }
        }

        public bool CanGoToLastPage
        {
            get
            {
                return CanGoToNextPage;
            }
        }

        public bool CanGoToNextPage
        {
            get
            {
                // With 120 items at 50 per page there are 3 pages, so next is allowed on pages 1
                // and 2 only. With zero items PageCount is 0, and neither direction is allowed.
                return CurrentPage > 0 && PageCount > 1 && CurrentPage < PageCount;
            }
        }

        public bool CanGoToPreviousPage
        {
            get
            {
                return CurrentPage > 1 && PageCount > 1;
            }
        }


        
        public int CurrentPage
        {
            get
            {
                return _currentPage;
            }
            set
            {
                // Setting the same page again skips the UI refresh entirely.
                if (value == _currentPage)
                    return;

                _currentPage = value;
                RefreshUiState();
            }
        }

        public int FirstItemDisplayed
        {
            get
            {
                // Page 3 at 50 per page gives 101. This value does not look at ItemCount, so with
                // zero items it still reports 1.
                return (this.CurrentPage - 1) * this.ItemsPerPageValue + 1;
            }
        }

        public ICommand GoToFirstPageCommand
        {
            get
            {
                // Each read returns a fresh command instance, and its can-execute is evaluated
                // against the state at that moment.
                return new RelayCommand(() =>
                {
                    this.CurrentPage = 1;
                    // The page is assigned before the event fires, so handlers receive the new
                    // page number.
                    PageRequested?.Invoke(this, this.CurrentPage);
                    this.RefreshUiState();
                }, () => this.CanGoToFirstPage);
            }
        }

        public ICommand GoToLastPageCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    this.CurrentPage = this.PageCount;
                    PageRequested?.Invoke(this, this.CurrentPage);
                    this.RefreshUiState();
                }, () => this.CanGoToLastPage);
            }
        }

        public ICommand GoToNextPageCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // The increment sits inside the event call, so the page only advances when a
                    // handler is subscribed. With no subscribers CurrentPage stays where it is.
                    if (PageRequested != null)
                        this.PageRequested(this, ++this.CurrentPage);

                    this.RefreshUiState();
                }, () => this.CanGoToNextPage);
            }
        }

        public ICommand GoToPreviousPageCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // As with next, the decrement happens only when PageRequested has a
                    // subscriber.
                    if (PageRequested != null)
                        this.PageRequested(this, --this.CurrentPage);

                    this.RefreshUiState();
                }, () => this.CanGoToPreviousPage);
            }
        }

        public int ItemCount
        {
            get
            {
                return this.itemCount;
            }

            set
            {
                if (value == this.itemCount)
                    return;

                this.itemCount = value;
                this.OnPropertyChanged("ItemCount");

                // Visibility is recomputed on every count change, then the commands and range are
                // refreshed for the new page count.
                IsPaginatorVisible = itemCount > MinPageSize;
                RefreshUiState();
            }
        }

        public bool IsPaginatorVisible
        {
            get
            {
                return isPaginatorVisible;
            }
            set
            {
                if (value == isPaginatorVisible)
                {
                    return;
                }

                isPaginatorVisible = value;
                OnPropertyChanged(nameof(IsPaginatorVisible));
            }
        }

        public int ItemsPerPageValue
        {
            get
            {
                return itemsPerPage;
            }

            set
            {
                if (value == this.itemsPerPage)
                {
                    return;
                }

                // The new page is chosen so that it still contains the first item of the old page.
                // For example, page 5 at 25 per page starts at item 101; switching to 50 gives
                // floor(4*25/50)+1 = 3, and page 3 also starts at item 101.
                int newCurrentPage = (int)Math.Floor((double)(this.CurrentPage - 1) * this.itemsPerPage / value) + 1;
                // The page size is stored only after newCurrentPage is computed, because the
                // formula needs the old size.
                this.itemsPerPage = value;

                if (newCurrentPage != this.CurrentPage)
                {
                    // CurrentPage is updated before the event fires, so handlers read the new page
                    // from the control.
                    this.CurrentPage = newCurrentPage;
                    PageAndItemsPerPageChanged?.Invoke(this, new PageAndPageSizeChanged(newCurrentPage, value));
                }
                else
                {
                    ItemsPerPageChanged?.Invoke(this, itemsPerPage);
                }

                OnPropertyChanged(nameof(ItemsPerPageValue));
                RefreshUiState();
            }
        }

        public int LastItemDisplayed
        {
            get
            {
                // The value is clamped to ItemCount: page 3 of 120 items at 50 per page ends at
                // 120, not 150.
                return Math.Min(this.CurrentPage * this.ItemsPerPageValue, this.ItemCount);
            }
        }

        
        private int PageCount
        {
            get
            {
                return this.GetNumberOfPages();
            }
        }

        private int GetNumberOfPages()
        {
            // Dividing as decimal keeps the fraction, so it can be rounded up: 120 / 50 = 2.4,
            // which becomes 3 pages. Zero items give 0 pages.
            return (int)Math.Ceiling((double)((decimal)this.ItemCount / this.ItemsPerPageValue));
        }

        /// <summary>
        /// Raising PropertyChanged for the command properties makes bindings re-read them, which
        /// picks up fresh can-execute results.
        /// </summary>
        private void RefreshUiState()
        {
            OnPropertyChanged(nameof(GoToFirstPageCommand));
            OnPropertyChanged(nameof(GoToLastPageCommand));
            OnPropertyChanged(nameof(GoToPreviousPageCommand));
            OnPropertyChanged(nameof(GoToNextPageCommand));
            OnPropertyChanged(nameof(FirstItemDisplayed));
            OnPropertyChanged(nameof(LastItemDisplayed));
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;


        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Returns true and notifies only when the value actually differs under the default
        /// equality comparer.
        /// </summary>
        protected bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = "")
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;

            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        #endregion

        /// <summary>
        /// The label and tooltip texts are registered as dependency properties so they can be bound
        /// or set from XAML. Each one defaults to null.
        /// </summary>
        public static readonly DependencyProperty ItemsPerPageLabelProperty = DependencyProperty.Register("ItemsPerPageLabel", typeof(string), typeof(PaginatorUserControl), new PropertyMetadata((object)null));
        public static readonly DependencyProperty FirstPageToolTipProperty = System.Windows.DependencyProperty.Register("FirstPageToolTip", typeof(string), typeof(PaginatorUserControl), new PropertyMetadata((object)null));
        public static readonly DependencyProperty PreviousPageToolTipProperty = System.Windows.DependencyProperty.Register("PreviousPageToolTip", typeof(string), typeof(PaginatorUserControl), new PropertyMetadata((object)null));
        public static readonly DependencyProperty NextPageToolTipProperty = System.Windows.DependencyProperty.Register("NextPageToolTip", typeof(string), typeof(PaginatorUserControl), new PropertyMetadata((object)null));
        public static readonly DependencyProperty LastPageToolTipProperty = System.Windows.DependencyProperty.Register("LastPageToolTip", typeof(string), typeof(PaginatorUserControl), new PropertyMetadata((object)null));
    }
}
