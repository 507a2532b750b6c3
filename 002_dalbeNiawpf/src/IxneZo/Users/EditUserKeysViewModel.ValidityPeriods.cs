/*
 * Keeps role validity periods in sync across the key editor. A role-change message stores the new
 * periods as an override, then rebuilds the matching key source item with those periods in the
 * main key source list and in the phone, key fob and K5 containers. Containers whose selected
 * roles include the role are flagged as edited. A private premises role's periods also flow to its
 * linked roles, and the stored overrides are later written onto role lists by
 * ApplyOverriddenValidityPeriods. Key fob container changes re-wire property-change handlers, and
 * a command toggles the phone details panel.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Messages;
using JaldaTra.Application.Common;
using JaldaTra.Application.Roles;
using JaldaTra.Presentation;
using PhoneNumbers;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;

namespace dalbeNia.wpf.IxneZo.Users;

/// <summary>
/// ViewModel for EditUserKeysControl that consolidates all key-related collections and properties.
/// Manages keys for both the user being edited and for deleted/pending-deletion users.
/// </summary>
public partial class EditUserKeysViewModel : IxneZoWizardPageBase, IDisposable
{
    private void OnRoleValidityPeriodChanged(object recipient, RoleValidityPeriodChangedMessage message)
    {
        // While _isRefreshing is set, the message is dropped entirely: nothing is stored as an
        // override and no item is updated.
        if (_isRefreshing) return;
        // The override is recorded before any lookup, so it is kept for
        // ApplyOverriddenValidityPeriods even when no key source item is found for the role.
        _overriddenValidityPeriods[message.RoleId] = message.ValidityPeriods;

        UpdateKeySourceItemValidityPeriod(message.RoleId, message.ValidityPeriods);

        // A private premises role's period also applies to its linked premises
        // roles. Track which premises role governs each linked role; a linked
        // role superseded by a different premises role keeps the governing one's window.
        if (_privatePremiseLinkedRoles.TryGetValue(message.RoleId, out var linkedRoleIds))
        {
            foreach (var linkedRoleId in linkedRoleIds)
            {
                // A linked role that was originally assigned as its own PrivatePremisesLinkedRole
                // is skipped, so it keeps its own periods.
                if (OriginallyAssignedRoles.Any(r => r is PrivatePremisesLinkedRole p && p.LinkedRoleId == linkedRoleId))
                {
                    continue;
                }

                // The first premises role to send a change claims the linked role. For example, if
                // premises roles A and B both link to L and A changes first, L is mapped to A; a
                // later change from B finds A here and skips L.
                if (_linkedRoleFirstPremisesRole.TryGetValue(linkedRoleId, out var governingRoleId)
                    && governingRoleId != message.RoleId)
                {
                    continue;
                }

                _linkedRoleFirstPremisesRole[linkedRoleId] = message.RoleId;
                _overriddenValidityPeriods[linkedRoleId] = message.ValidityPeriods;
                UpdateKeySourceItemValidityPeriod(linkedRoleId, message.ValidityPeriods);
            }
        }
    }

    /// <summary>
    /// Builds a new KeySourceItem that carries the new periods and puts it in place of the old one
    /// wherever the role appears.
    /// </summary>
    private void UpdateKeySourceItemValidityPeriod(Guid roleId, List<ValidityPeriod> validityPeriods)
    {
        var originalKeySourceItem = KeySourcesControlViewModel.KeySourceItems
            .FirstOrDefault(item => item.RoleId == roleId);

        KeySourceItem updatedKeySourceItem = null;

        if (originalKeySourceItem != null)
        {
            // Every field is copied unchanged except the validity periods, which are replaced.
            updatedKeySourceItem = new KeySourceItem(
                originalKeySourceItem.RoleId,
                originalKeySourceItem.Header,
                originalKeySourceItem.Name,
                originalKeySourceItem.Type,
                originalKeySourceItem.Locks,
                originalKeySourceItem.RoleType,
                originalKeySourceItem.SharedBy,
                validityPeriods);

            // Update in KeySourcesControlViewModel
            var index = KeySourcesControlViewModel.KeySourceItems.IndexOf(originalKeySourceItem);
            KeySourcesControlViewModel.KeySourceItems[index] = updatedKeySourceItem;
        }

        // If not found, search in other containers
        if (updatedKeySourceItem == null)
        {
            // Used only when the role is absent from the main list. If no container holds it
            // either, the method returns early, and no container is updated or marked as edited.
            var keySourceItem = FindKeySourceItemInContainers(roleId);
            if (keySourceItem == null)
                return;

            updatedKeySourceItem = new KeySourceItem(
                keySourceItem.RoleId,
                keySourceItem.Header,
                keySourceItem.Name,
                keySourceItem.Type,
                keySourceItem.Locks,
                keySourceItem.RoleType,
                keySourceItem.SharedBy,
                validityPeriods);
        }

        // The same rebuilt item is passed to the phone container and to each key fob and K5
        // container.
        UpdateKeySourceContainer(PhoneKeySourceItemContainerViewModel, roleId, updatedKeySourceItem);

        // Update key items in KeyFobItemContainerViewModels
        foreach (var container in KeyFobItemContainerViewModels)
        {
            UpdateKeySourceContainer(container.KeySourceItemContainerViewModel, roleId, updatedKeySourceItem);
            // A container is flagged as edited only when its own selected roles include this role.
            if (container.SelectedRoles.Any(r => r.Id == roleId))
            {
                container.IsKeyFobEdited = true;
            }
        }

        // Update key items in K5KeyItemContainerViewModels
        foreach (var container in K5KeyItemContainerViewModels)
        {
            UpdateKeySourceContainer(container.KeySourceItemContainerViewModel, roleId, updatedKeySourceItem);
            if (container.SelectedRoles.Any(r => r.Id == roleId))
            {
                container.IsKeyFobEdited = true;
            }
        }
    }

    /// <summary>
    /// Searches the selected items of the phone container first, then the key fob containers, then
    /// the K5 containers. The first match wins, and a null phone container is skipped.
    /// </summary>
    private KeySourceItem FindKeySourceItemInContainers(Guid roleId)
    {
        // First try the phone key container
        KeySourceItem item = null;

        if (PhoneKeySourceItemContainerViewModel is not null)
            item = PhoneKeySourceItemContainerViewModel.SelectedKeyItems.FirstOrDefault(kf => kf.RoleId == roleId);

        if (item is not null)
            return item;

        item = KeyFobItemContainerViewModels
            .SelectMany(vm => vm.KeySourceItemContainerViewModel.SelectedKeyItems)
            .FirstOrDefault(ks => ks.RoleId == roleId);

        if (item != null)
            return item;

        item = K5KeyItemContainerViewModels
            .SelectMany(vm => vm.KeySourceItemContainerViewModel.SelectedKeyItems)
            .FirstOrDefault(ks => ks.RoleId == roleId);

        return item;
    }

    /// <summary>
    /// Changes the given list in place and returns the same instance. A role with an override is
    /// rebuilt only if it is a PrivatePremisesLinkedRole or a PremisesLinkedRole. Any other role
    /// type stays unchanged.
    /// </summary>
    private List<RoleWithValidityPeriod> ApplyOverriddenValidityPeriods(List<RoleWithValidityPeriod> roles)
    {
        for (var i = 0; i < roles.Count; i++)
        {
            if (!_overriddenValidityPeriods.TryGetValue(roles[i].Id, out var validityPeriods))
                continue;

            // Create new instance with overridden validity periods
            roles[i] = roles[i] switch
            {
                PrivatePremisesLinkedRole r => r with { ValidityPeriods = validityPeriods },
                PremisesLinkedRole r => r with { ValidityPeriods = validityPeriods },
                _ => roles[i],
            };
        }

        return roles;
    }

    /// <summary>
    /// Detaches handlers from removed containers and attaches them to added ones. Every item is
    /// cast to KeyFobItemContainerViewModel, so an item of any other type throws.
    /// </summary>
    private void KeyItemContainerViewModelsOnCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        if (e.OldItems != null)
        {
            foreach (var item in e.OldItems)
            {
                ((KeyFobItemContainerViewModel)item).KeySourceItemContainerViewModel.PropertyChanged -= OnContainerPropertyChanged;
            }
        }

        if (e.NewItems != null)
        {
            foreach (var item in e.NewItems)
            {
                ((KeyFobItemContainerViewModel)item).KeySourceItemContainerViewModel.PropertyChanged += OnContainerPropertyChanged;
            }
        }

        // Visibility is recomputed after every collection change, including a change that neither
        // adds nor removes items.
        UpdateValidityPeriodsVisibility();
    }

    [RelayCommand]
    private void ShowHidePhoneDetails()
    {
        ArePhoneDetailsVisible = !ArePhoneDetailsVisible;
        // The text is chosen from the state after the toggle, so it describes the next action.
        PhoneDetailsExpandedText = ArePhoneDetailsVisible ? UsersStrings.HidePhoneKeyDetails : UsersStrings.ShowPhoneKeyDetails;
    }
}
