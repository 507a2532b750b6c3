/*
 * Keeps the wizard page's key source list and a header caption counting its real sources,
 * recomputed on every collection change; adding skips items already present unless they are header
 * or separator rows.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.Controls.Wizard;

namespace dalbeNia.wpf.IxneZo.Users;

public partial class KeySourcesControlViewModel : IxneZoWizardPageBase
{
    [ObservableProperty]
    private bool _areValidityPeriodsVisible;

    [ObservableProperty]
    private string _header = string.Empty;

    private readonly ObservableCollection<KeySourceItem> _keySourceItems = [];

    public KeySourcesControlViewModel()
    {
        // Subscribed in the constructor, so the header stays empty until the collection first
        // changes.
        KeySourceItems.CollectionChanged += UpdateHeader;
    }

    public ObservableCollection<KeySourceItem> KeySourceItems => _keySourceItems;

    public override async Task Initialize()
    {
        await base.Initialize();
    }

    public void AddKeySourceItems(IEnumerable<KeySourceItem> items)
    {
        foreach (var newItem in items.Where(i => !KeySourceItems.Contains(i) || i.Type == KeySourceItemType.Header || i.Type == KeySourceItemType.Separator))
        {
            KeySourceItems.Add(newItem);
        }
    }

    private void UpdateHeader(object? sender, NotifyCollectionChangedEventArgs e)
    {
        // Headers and separators are excluded, so two role items plus one header give a count of
        // 2.
        Header = $"{UsersStrings.Sources} ({KeySourceItems.Count(item => item.Type is KeySourceItemType.PrivatePremise or KeySourceItemType.UserRole or KeySourceItemType.SharedRole)})";
    }
}
