using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Messages;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Windows;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Users;

public partial class EditUserRolesViewModel : IxneZoWizardPageBase, IDisposable
{
    /// <summary>
    /// Copies a premises' validity periods and time zone to its linked roles. Roles the
    /// administrator changed, or that were selected when editing began, are never overwritten.
    /// </summary>
    private void OnPrivatePremisesValidityChanged(
        object recipient,
        PrivatePremisesValidityChangedMessage message)
    {
        if (!_privatePremiseLinkedRoles.TryGetValue(
            message.PremiseRoleId,
            out List<Guid>? linkedRoleIds))
        {
            return;
        }

        // Track which premises "owns" each linked role for cross-premises exclusion.
        // The auto-copy should only propagate changes from the first premises that touched this role.
        List<Guid> roleIdsToUpdate = [];
        foreach (Guid linkedRoleId in linkedRoleIds)
        {
            // Any change to a linked role's period collection puts it in the directly modified
            // set, and it then stays out of auto-copy.
            if (_directlyModifiedLinkedRoleIds.Contains(linkedRoleId)
                || _originallySelectedRoleIds.Contains(linkedRoleId))
            {
                continue;
            }

            // The first premises to update a role claims it. Updates from any other premises then
            // skip that role.
            if (!_linkedRoleFirstPremisesRole.TryGetValue(linkedRoleId, out Guid firstPremisesRoleId)
                || firstPremisesRoleId == message.PremiseRoleId)
            {
                _linkedRoleFirstPremisesRole[linkedRoleId] = message.PremiseRoleId;
                roleIdsToUpdate.Add(linkedRoleId);
            }
        }

        if (roleIdsToUpdate.Count == 0)
        {
            // Updating the validitity periods is not necessary if no user roles need updates.
            return;
        }

        // The finally block clears this flag even if applying throws.
        _isAutoApplying = true;

        try
        {
            foreach (UserRoleControlViewModel role in AllRoles.Where(
                role => roleIdsToUpdate.Contains(role.Id)))
            {
                ApplyValidityPeriodsToRole(role, message.ValidityPeriods.ToList());

                // A null time zone leaves the role's current time zone unchanged.
                if (message.SelectedTimeZone is not null)
                {
                    role.SelectedTimeZone = message.SelectedTimeZone;
                }
            }
        }
        finally
        {
            _isAutoApplying = false;
        }

        SendBannerVisibility(message.PremiseRoleId);
    }

    /// <summary>
    /// Periods on the role that no copied period updates are ended rather than deleted.
    /// </summary>
    private void ApplyValidityPeriodsToRole(
        UserRoleControlViewModel role,
        IList<ValidityPeriodViewModel> validityPeriods)
    {
        // This snapshot is taken before periods are added, so periods copied as new below are
        // never ended in the removal pass.
        List<ValidityPeriodViewModel> currentPeriods = [.. role.GetValidityPeriods()];
        HashSet<Guid> updatedExistingIds = [];

        // Construct copy of validity periods to iterate.
        IList<ValidityPeriodViewModel> validityPeriodsToIterate = [.. validityPeriods];

        // Add or update validity periods
        foreach (ValidityPeriodViewModel copiedPeriod in validityPeriodsToIterate)
        {
            if (copiedPeriod.IsEnded)
            {
                // Ended validity periods are not copied.
                continue;
            }

            // Every already started copied period updates the same first started role period.
            ValidityPeriodViewModel? startedValidityPeriod = currentPeriods.FirstOrDefault(
                p => p.ConstructOriginalValidFromDateTime() < DateTime.Now);

            if (copiedPeriod.ConstructOriginalValidFromDateTime() < DateTime.Now
                && startedValidityPeriod is not null)
            {
                // Only the end of an already started validity period is updated.
                startedValidityPeriod.ValidToDate = copiedPeriod.ValidToDate;
                startedValidityPeriod.ValidToTime = copiedPeriod.ValidToTime;
                updatedExistingIds.Add(startedValidityPeriod.Id);
                continue;
            }

            ValidityPeriodViewModel? matchingValidityPeriod = currentPeriods.FirstOrDefault(
                p => p.Id == copiedPeriod.Id);

            if (matchingValidityPeriod is null)
            {
                // Add new validity period and continue with next period.
                role.CopyAsNewValidityPeriod(copiedPeriod);
            }
            else
            {
                // A missing start counts as not yet started, so the start is still copied.
                DateTime now = DateTime.Now;
                DateTime? validFrom = matchingValidityPeriod.ConstructValidFromDateTime();

                // The start can only be changed while the validity period has not started.
                if (validFrom is null || validFrom.Value > now)
                {
                    matchingValidityPeriod.ValidFromDate = copiedPeriod.ValidFromDate;
                    matchingValidityPeriod.ValidFromTime = copiedPeriod.ValidFromTime;
                }

                // Update end date
                matchingValidityPeriod.ValidToDate = copiedPeriod.ValidToDate;
                matchingValidityPeriod.ValidToTime = copiedPeriod.ValidToTime;

                updatedExistingIds.Add(matchingValidityPeriod.Id);
            }
        }

        // Remove no longer needed validity periods
        IEnumerable<ValidityPeriodViewModel> periodsToRemove = currentPeriods.Where(
            p => !updatedExistingIds.Contains(p.Id));

        foreach (ValidityPeriodViewModel periodToRemove in periodsToRemove)
        {
            role.EndValidityPeriod(periodToRemove);
        }
    }

    private void OnPrivatePremisesSelectionChanged(
        object recipient,
        PrivatePremisesSelectionChangedMessage parameters)
    {
        // The mapping is removed first, so the check below only sees other premises that are still
        // selected.
        if (!parameters.IsSelected)
        {
            // Remove the premises mapping and unsubscribe from linked role changes
            _privatePremiseLinkedRoles.Remove(parameters.PrivatePremiseRoleId);

            foreach (Guid linkedRoleId in parameters.LinkedUserRoles)
            {
                // Another selected private premises may still be linked to this role.
                if (_privatePremiseLinkedRoles.Values.Any(
                    linkedRoles => linkedRoles.Contains(linkedRoleId)))
                {
                    continue;
                }

                UnsubscribeLinkedRoleHandler(linkedRoleId);
            }
        }
        else
        {
            // Track this private premises and its linked user roles
            _privatePremiseLinkedRoles[parameters.PrivatePremiseRoleId]
                = [.. parameters.LinkedUserRoles];

            // Subscribe to each linked role's validity period changes
            foreach (Guid linkedRoleId in parameters.LinkedUserRoles.Where(
                id => !_linkedRoleHandlers.ContainsKey(id)))
            {
                UserRoleControlViewModel? linkedRole = AllRoles.FirstOrDefault(
                    r => r.Id == linkedRoleId);

                // A role not in AllRoles gets no handler and is not recorded, so a later selection
                // tries it again.
                if (linkedRole is null)
                {
                    continue;
                }

                Guid capturedId = linkedRoleId;
                // Periods copied in by ApplyValidityPeriodsToRole are not direct changes.
                NotifyCollectionChangedEventHandler handler = (_, _) =>
                {
                    if (!_isAutoApplying)
                    {
                        _directlyModifiedLinkedRoleIds.Add(capturedId);
                    }
                };

                linkedRole.ValidityPeriods.CollectionChanged += handler;
                // The handler is stored so it can be detached when no selected premises links this
                // role any more.
                _linkedRoleHandlers[linkedRoleId] = handler;
            }

            SendBannerVisibility(parameters.PrivatePremiseRoleId);
        }

        // This runs for selection and deselection alike, after the tracking above has been
        // updated.
        foreach (UserRoleControlViewModel linkedRole in AllRoles.Where(
            r => parameters.LinkedUserRoles.Contains(r.Id)))
        {
            // A role that another selected private premises still links stays selected.
            if (!parameters.IsSelected && _privatePremiseLinkedRoles.Values.Any(
                linkedRoles => linkedRoles.Contains(linkedRole.Id)))
            {
                continue;
            }

            linkedRole.IsSelected = parameters.IsSelected;
        }
    }
}
