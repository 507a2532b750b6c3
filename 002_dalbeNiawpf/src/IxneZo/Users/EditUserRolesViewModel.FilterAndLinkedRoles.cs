/*
 * Keeps the linked-role state of the role editor in step with the rest of the wizard. A time-zone
 * change from the private premises page is copied onto each role whose id is a key in the premises
 * map. The role list filter matches names against the search text. A banner-visibility message is
 * sent for each premises role. Validity-period handlers are detached from roles one at a time or
 * all at once.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Messages;

namespace dalbeNia.wpf.IxneZo.Users;

public partial class EditUserRolesViewModel : IxneZoWizardPageBase, IDisposable
{
    private void OnPrivatePremisesSelectedTimeZoneChanged(object recipient, PrivatePremisesSelectedTimeZoneChangedMessage parameters)
    {
        // Only roles whose own id is a key in _privatePremiseLinkedRoles are updated, which means
        // the premises roles themselves and not the roles listed under them.
        foreach (var administratorRole in AllRoles.Where(x =>
            _privatePremiseLinkedRoles.TryGetValue(x.Id, out _) is true))
        {
            administratorRole.SelectedTimeZone = parameters.SelectedTimeZone;
        }
    }

    private bool UserRolesFilter(object item)
    {
        if (item is not UserRoleControlViewModel model)
        {
            // Items that are not role view models always stay visible.
            return true;
        }

        if (string.IsNullOrEmpty(SearchText))
        {
            // With empty search text every role passes, and whether SearchCommand can run is
            // refreshed.
            SearchCommand.NotifyCanExecuteChanged();
            return true;
        }

        // Case-insensitive substring match, so "adm" matches "Administrator".
        return model.Name.Contains(SearchText, StringComparison.InvariantCultureIgnoreCase);
    }

    private void SendBannerVisibility(Guid premisesRoleId)
    {
        if (!_privatePremiseLinkedRoles.TryGetValue(premisesRoleId, out var linkedRoleIds))
        {
            return;
        }

        // The banner shows when any linked role was selected at load or was changed directly. An
        // id that is not in the map sends nothing.
        var hasAddedLinkedRoles = linkedRoleIds.Any(id =>
            _originallySelectedRoleIds.Contains(id) || _directlyModifiedLinkedRoleIds.Contains(id));

        _messenger.Send(new PrivatePremisesBannerVisibilityMessage(premisesRoleId, hasAddedLinkedRoles));
    }

    /// <summary>
    /// Runs once the user's assigned roles are restored: the banners of the private premises
    /// tracked so far are sent again, now that the originally selected roles are known.
    /// </summary>
    private Task InitializeRoleStateAsync()
    {
        foreach (var premisesRoleId in _privatePremiseLinkedRoles.Keys.ToList())
        {
            SendBannerVisibility(premisesRoleId);
        }

        return Task.CompletedTask;
    }

    private void UnsubscribeLinkedRoleHandler(Guid linkedRoleId)
    {
        if (_linkedRoleHandlers.TryGetValue(linkedRoleId, out var handler) &&
            AllRoles.FirstOrDefault(x => x.Id == linkedRoleId) is { } linkedRole)
        {
            linkedRole.ValidityPeriods.CollectionChanged -= handler;
        }

        // The entry is removed even when the role is no longer in AllRoles, so the map never keeps
        // a stale id.
        _linkedRoleHandlers.Remove(linkedRoleId);
    }

    private void UnsubscribeAllLinkedRoleHandlers()
    {
        foreach (var (roleId, handler) in _linkedRoleHandlers)
        {
            if (AllRoles.FirstOrDefault(x => x.Id == roleId) is { } linkedRole)
            {
                linkedRole.ValidityPeriods.CollectionChanged -= handler;
            }
        }

        // Cleared after the loop, since removing entries while enumerating the dictionary would
        // throw.
        _linkedRoleHandlers.Clear();
    }
}
