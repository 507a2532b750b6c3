/*
 * A WPF user control that shows a list with an optional action bar (search box and select-all
 * checkbox) and swaps in a no-results message when the list is empty. Each dependency property's
 * change callback pushes the new value straight onto a named element from the XAML, such as the
 * inner list view or a checkbox. The two visibility flags each hide their own element and then
 * recompute the action bar, which collapses only when both are hidden. The select-all checkbox
 * handler forwards its state to SelectAllCommand, while SearchCommand has no change callback and
 * is only stored.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.Xaml.Behaviors.Core;
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Common;

/// <summary>
/// Carries a page number and page size, exposed through read-only properties over the primary
/// constructor parameters.
/// </summary>
public struct PageAndPageSizeChanged(int page, int pageSize)
{

    public readonly int Page => page;
    public readonly int PageSize => pageSize;

}
public partial class IxneZoWizardListViewControl : UserControl
{
    public IxneZoWizardListViewControl()
    {
        InitializeComponent();
    }

    #region DataSource
    /// <summary>
    /// Declared as IEnumerable, but the change callback only acts on an IList, so assigning any
    /// other enumerable leaves the inner list view showing its previous items.
    /// </summary>
    public static readonly DependencyProperty DataSourceProperty =
        DependencyProperty.Register("DataSource", typeof(IEnumerable), typeof(IxneZoWizardListViewControl),
                                    new PropertyMetadata(null, DataSourceChanged));

    public IEnumerable DataSource
    {
        get { return (IEnumerable)GetValue(DataSourceProperty); }
        set { SetValue(DataSourceProperty, value); }
    }
    #endregion

    #region IsSearchVisible
    /// <summary>
    /// The callback runs only when the value changes, so the default of true never triggers it and
    /// the initial visibility of the search box and action bar comes from the XAML.
    /// </summary>
    public static readonly DependencyProperty IsSearchVisibleProperty =
        DependencyProperty.Register("IsSearchVisible", typeof(bool), typeof(IxneZoWizardListViewControl),
                                    new PropertyMetadata(true, IsSearchVisibleChanged));

    public bool IsSearchVisible
    {
        get { return (bool)GetValue(IsSearchVisibleProperty); }
        set { SetValue(IsSearchVisibleProperty, value); }
    }
    #endregion

    #region IsSelectAllVisible
    public static readonly DependencyProperty IsSelectAllVisibleProperty =
        DependencyProperty.Register("IsSelectAllVisible", typeof(bool), typeof(IxneZoWizardListViewControl),
                                    new PropertyMetadata(true, IsSelectAllVisibleChanged));

    public bool IsSelectAllVisible
    {
        get { return (bool)GetValue(IsSelectAllVisibleProperty); }
        set { SetValue(IsSelectAllVisibleProperty, value); }
    }
    #endregion

    #region ItemContainerStyle
    public static readonly DependencyProperty ItemContainerStyleProperty =
        DependencyProperty.Register("ItemContainerStyle", typeof(Style), typeof(IxneZoWizardListViewControl), new PropertyMetadata(null, ItemContainerStyleChanged));

    public Style ItemContainerStyle
    {
        get { return (Style)GetValue(ItemContainerStyleProperty); }
        set { SetValue(ItemContainerStyleProperty, value); }
    }
    #endregion

    #region ItemTemplate
    public static readonly DependencyProperty ItemTemplateProperty =
        DependencyProperty.Register("ItemTemplate", typeof(DataTemplate), typeof(IxneZoWizardListViewControl), new PropertyMetadata(null, ItemTemplateChanged));

    public DataTemplate ItemTemplate
    {
        get { return (DataTemplate)GetValue(ItemTemplateProperty); }
        set { SetValue(ItemTemplateProperty, value); }
    }
    #endregion

    #region SearchCommand
    public static readonly DependencyProperty SearchCommandProperty =
        DependencyProperty.Register("SearchCommand", typeof(IAsyncRelayCommand<string>),
                                    typeof(IxneZoWizardListViewControl),
                                    new PropertyMetadata(null));

    public IAsyncRelayCommand<string> SearchCommand
    {
        get { return (IAsyncRelayCommand<string>)GetValue(SearchCommandProperty); }
        set { SetValue(SearchCommandProperty, value); }
    }
    #endregion

    #region SelectAllCommand
    /// <summary>
    /// Typed as RelayCommand&lt;bool&gt;, yet the checkbox handler passes the nullable IsChecked
    /// value boxed as an object.
    /// </summary>
    public static readonly DependencyProperty SelectAllCommandProperty =
        DependencyProperty.Register("SelectAllCommand", typeof(RelayCommand<bool>),
                                    typeof(IxneZoWizardListViewControl),
                                    new PropertyMetadata(null));

    public RelayCommand<bool> SelectAllCommand
    {
        get { return (RelayCommand<bool>)GetValue(SelectAllCommandProperty); }
        set { SetValue(SelectAllCommandProperty, value); }
    }
    #endregion

    private static void DataSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not IxneZoWizardListViewControl listView)
            return;

        // Get underlying source.
        if (e.NewValue is not IList newSource)
            return;
        // Count is read only at assignment, so items added to or removed from the same list later
        // do not switch the results grid and no-results text.
        listView.IxneZoListView.ItemsSource = newSource;

        // An empty list collapses the grid and shows the message; a list of three items does the
        // opposite. Exactly one of the two is visible.
        listView.ResultsGrid.Visibility = newSource.Count == 0 ? Visibility.Collapsed : Visibility.Visible;
        listView.NoResultsTextBlock.Visibility = newSource.Count == 0 ? Visibility.Visible : Visibility.Collapsed;
    }

    private static void IsSearchVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not IxneZoWizardListViewControl listView)
            return;
        // The cast cannot fail because the property is registered as bool.
        listView.SearchText.Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed;
        SetActionBarVisibility(listView);
    }

    private static void IsSelectAllVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not IxneZoWizardListViewControl listView)
            return;
        listView.SelectAllCheckbox.Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed;
        SetActionBarVisibility(listView);
    }

    private static void ItemContainerStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not IxneZoWizardListViewControl listView)
            return;

        // A null or non-Style value clears the inner list view's container style rather than
        // keeping the old one.
        listView.IxneZoListView.ItemContainerStyle = e.NewValue as Style;
    }

    private static void ItemTemplateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not IxneZoWizardListViewControl listView)
            return;

        listView.IxneZoListView.ItemTemplate = e.NewValue as DataTemplate;
    }

    /// <summary>
    /// Hides the actions bar if select all and search is hidden.
    /// </summary>
    private static void SetActionBarVisibility(IxneZoWizardListViewControl listView)
    {
        // This reads the current property values, which WPF has already stored before the callback
        // runs. Example: search false and select-all true gives Visible; both false gives
        // Collapsed.
        listView.ActionsBar.Visibility = (!listView.IsSelectAllVisible && !listView.IsSearchVisible) ? Visibility.Collapsed : Visibility.Visible;
    }

    private void SelectAllCheckbox_Checked(object sender, RoutedEventArgs e)
    {
        // The null-conditional call skips the command when none is bound, so toggling the checkbox
        // then has no effect beyond its own state.
        SelectAllCommand?.Execute((object)SelectAllCheckbox.IsChecked);
    }
}
