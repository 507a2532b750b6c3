/*
 * Tracks which of a collection of tab-page view models is selected: changing the generated
 * SelectedTabPageIndex property flags the matching tab, refreshes every tab's error icon, then
 * raises SelectedTabChanged with the new index.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System;
using System.Collections.ObjectModel;

namespace dalbeNia.wpf.Controls.Wizard.ListControl
{
    public abstract partial class ListControlPageViewModelWithTabsBase : ListControlPageViewModelBase
    {
        [ObservableProperty]
        int selectedTabPageIndex;

        public event EventHandler<int> SelectedTabChanged;

        partial void OnSelectedTabPageIndexChanged(int value)
        {
            for (int i = 0; i < TabPages.Count; i++)
            {
                // An index outside the collection leaves every tab unselected; each icon is
                // refreshed after its flag is set.
                TabPages[i].IsSelected = (i == value);
                TabPages[i].UpdateErrorIconState();
            }
            SelectedTabChanged?.Invoke(this, value);
        }

        /// <summary>
        /// Refreshes icons without touching the selection.
        /// </summary>
        public void UpdateErrorIcons()
        {
            foreach (ListControlPageTabPageViewModelBase tabPage in TabPages)
            {
                tabPage.UpdateErrorIconState();
            }
        }

        [ObservableProperty]
        ObservableCollection<ListControlPageTabPageViewModelBase> tabPages = new ObservableCollection<ListControlPageTabPageViewModelBase>();
    }
}
