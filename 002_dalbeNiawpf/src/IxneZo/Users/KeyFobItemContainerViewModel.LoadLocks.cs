/*
 * Fills the lock names and lock count from role summaries for the roles behind the selected key
 * items, leaving out shared-role items.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common.Mappers;
using JaldaTra.Presentation;
using JaldaTra.Presentation.NodeEditor;

namespace dalbeNia.wpf.IxneZo.Users;

public partial class KeyFobItemContainerViewModel : ObservableValidatorBase, IDisposable
{
    private async Task LoadLocks()
    {
        // Distinct sends each role id only once, even when several selected items share a role.
        var usedRoleGroupIds = KeySourceItemContainerViewModel.SelectedKeyItems
            .Where(o => o.Type != KeySourceItemType.SharedRole)
            .Select(i => i.RoleId)
            .Distinct()
            .ToList();

        var result = await _roleQueries.GetRoleSummaries(usedRoleGroupIds);
        // The result is materialized once, so the names and the count come from the same list.
        var locks = result.ToList();

        Locks = locks.Select(x => x.Name).ToObservableCollection();
        LockCount = locks.Count;
    }
}
