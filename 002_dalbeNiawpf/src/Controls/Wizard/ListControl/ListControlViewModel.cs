/*
 * Holds the state behind a sidebar list of wizard pages: the page collection, the selected page,
 * an optional pinned page and button settings. Moving pages up or down reorders Pages in place.
 * Add, rename, delete and duplicate do not touch Pages; they only raise events with the page id,
 * so subscribers make those changes.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using JaldaTra.Shared;
using System.Collections.ObjectModel;

namespace dalbeNia.wpf.Controls.Wizard.ListControl
{
    public sealed partial class ListControlViewModel<T> : ObservableValidatorBase, IContextMenu where T : ListControlPageViewModelBase
    {
        [ObservableProperty]
        public partial T? PinnedPage { get; set; }
       
        [ObservableProperty]
        public partial T? SelectedPage { get; set; }


        [ObservableProperty]
        public partial bool IsAddPageButtonVisible { get; set; } = true;

        [ObservableProperty]
        public partial string NewPagePlaceholderText { get; set; } = SharedStrings.New;

        public event EventHandler<Guid>? ContextMenuOpened;

        /// <summary>
        /// Event that can be used to invoke <see cref="ContextMenuOpened"/>
        /// </summary>
        /// <param name="id">Id of the sidebar control</param>
        public void InvokeContextMenuOpened(Guid id)
            => ContextMenuOpened?.Invoke(this, id);


        [ObservableProperty]
        public partial ObservableCollection<T> Pages { get; set; } = [];
        [ObservableProperty]
        public partial SideBarControlType SideBarControlType { get; set; } = SideBarControlType.ReOrderButtons;

        public event EventHandler? PageAdded;
        public event EventHandler<Guid>? PageRename;
        public event EventHandler<T>? SelectedPageChanged;
        public event EventHandler<Guid>? PageDuplicated;
        public event EventHandler<Guid>? PageDeleted;

        /// <summary>
        /// Called by the generated SelectedPage setter after the value changes; clearing the
        /// selection raises nothing, so handlers always get a page.
        /// </summary>
        partial void OnSelectedPageChanged(T? value)
        {
            if (value == null)
                return;

            SelectedPageChanged?.Invoke(this, value);
        }

        [RelayCommand]
        private void MoveUp()
        {
            if (SelectedPage == null)
                return;

            // A pinned page itself is never moved.
            if (SelectedPage.IsPinnedPage)
                return;

            // Keeps a pinned first page at the top. With Pages [pinned, A, B] and A selected at
            // index 1, this returns instead of swapping A above the pinned page.
            if (Pages.Count > 1 && Pages.IndexOf(SelectedPage) == 1 && Pages[0].IsPinnedPage)
                return;

            var selectedPageIndex = Pages.IndexOf(SelectedPage);
            
            if (selectedPageIndex == 0)
                return;

            // ObservableCollection.Move raises one Move notification, so bound lists reorder the
            // item without removing and re-adding it.
            Pages.Move(selectedPageIndex, selectedPageIndex - 1);
        }

        [RelayCommand]
        private void RenamePage(Guid? pageId = null)
        {
            // Only forwards the id to subscribers; renaming happens in their handlers.
            PageRename?.Invoke(this, pageId.Value);
        }

        [RelayCommand]
        private void AddPage()
        {
            PageAdded?.Invoke(this, EventArgs.Empty);
        }

        [RelayCommand]
        private void DeletePage(Guid? pageId)
        {
            PageDeleted?.Invoke(this, pageId.Value);
        }

        [RelayCommand]
        private void DuplicatePage(Guid? pageId)
        {
            PageDuplicated?.Invoke(this, pageId.Value);
        }

        [RelayCommand]
        private void MoveDown()
        {
            if(SelectedPage == null)
                return;

            if (SelectedPage.IsPinnedPage)
                return;

            var selectedPageIndex = Pages.IndexOf(SelectedPage);

            // The last item has no slot below it. With three pages, index 2 returns here.
            if (selectedPageIndex == Pages.Count - 1)
                return;


            Pages.Move(selectedPageIndex, selectedPageIndex + 1);
        }
    }
}
