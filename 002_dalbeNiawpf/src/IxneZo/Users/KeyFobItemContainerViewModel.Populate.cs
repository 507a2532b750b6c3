using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using System.ComponentModel.DataAnnotations;
using dalbeNia.wpf.IxneZo.Common.Mappers;
using dalbeNia.wpf.IxneZo.Keys.BlocklistGroups;

using NodaTime;
using System.Diagnostics.CodeAnalysis;

namespace dalbeNia.wpf.IxneZo.Users;

public partial class KeyFobItemContainerViewModel : ObservableValidatorBase, IDisposable
{
    public async Task PopulateAsync()
    {
        await LoadLocks();
        await PopulateBlocklistGroups();
        // Raised only after both loads finish, so the screen re-reads the key source selection
        // against refreshed data.
        OnPropertyChanged(nameof(KeySourceItemContainerViewModel));
    }

    /// <summary>
    /// Readies a key the keys page has just added: its locks and blocklist groups are loaded, and
    /// from then on role changes mark the key edited.
    /// </summary>
    public async Task InitializeAsync()
    {
        await PopulateAsync();
        CompleteInitialization();
    }

    // The key's sources were set up or changed: its locks and blocklist groups follow them.
    private Task OnKeySourceItemContainerViewModelOnKeySourcesChanged() => PopulateAsync();

    private Task OnKeySourceItemContainerViewModelOnPhoneKeySourcesInitialized() => PopulateAsync();
    public async Task PopulateBlocklistGroups()
    {
        // Only non-shared roles feed the filter; the set drops repeated role ids, and an empty
        // selection still queries with an empty set.
        var selectedBlocklistGroupIdsBeforeUpdate = KeySourceItemContainerViewModel
            .SelectedKeyItems.Where(o => o.Type != KeySourceItemType.SharedRole)
            .Select(i => i.RoleId)
            .ToHashSet();

        BlocklistGroupsFilteredByRoles = ObservableCollectionMappers.ToObservableCollection(await _blocklistsQueries.GetBlocklistEntriesByIds(selectedBlocklistGroupIdsBeforeUpdate));
    }
}
