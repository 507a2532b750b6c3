/*
 * Handles edits to a private premise item's validity periods and passes saved periods on to other
 * view models through the messenger. When a period's start or end moves and the user has shared
 * roles, the change handler sets a notice saying whether validity got longer or shorter. It then
 * unsubscribes from that period and raises a flag that stops any further notices. On save, the
 * periods that have not ended are converted to UTC and sent for the private role, for each
 * selected linked role, and for the premise.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.IxneZo.Messages;
using JaldaTra.Application.Roles;
using JaldaTra.Application.Users;
using JaldaTra.Application.Premises;
using dalbeNia.wpf.Common;
using System;
using System.Linq;

namespace dalbeNia.wpf.IxneZo.Users.Private;

public partial class UserEditPrivatePremiseItemViewModel :
    ObservableValidatorBase,
    IEquatable<UserEditPrivatePremiseItemViewModel>,
    ICloneable
{
    private void OnValidityPeriodChanged(object sender, ValidityPeriodViewModel.ValidityPeriodEventArgs args)
    {
        // Set before any early return, so the item counts as modified even when no notice is
        // shown.
        IsValidityPeriodsModified = true;
        var vp = sender as ValidityPeriodViewModel;

        if (vp == null)
        {
            return;
        }

        if (_user == null)
        {
            return;
        }

        if (_sharedRolesByUser.Count == 0)
        {
            return;
        }

        // Once a notice has been raised, later changes only mark the item as modified.
        if (NotifySharedRoleValidity)
        {
            return;
        }

        var isLonger = false;
        var isShorter = false;

        // A null start is treated as MinValue and a null end as MaxValue, so an empty bound means
        // unbounded. For example, clearing ValidToDate on a period ending 31.12 compares
        // args.Value MaxValue against 31.12, which counts as longer.
        switch (args.ChangingValue)
        {
            case nameof(vp.ValidFromDate):
                isLonger = (args.Value ?? DateTime.MinValue) < (vp.ValidFromDate ?? DateTime.MinValue);
                isShorter = (args.Value ?? DateTime.MinValue) > (vp.ValidFromDate ?? DateTime.MinValue);
                break;

            case nameof(vp.ValidFromTime):
                // For the start time, only hour and minute differences count. If args.Value
                // matches the current time except in seconds or its date part, the method returns
                // without a notice.
                if ((args.Value ?? DateTime.MinValue) == (vp.ValidFromTime ?? DateTime.MinValue))
                {
                    return;
                }

                if ((vp.ValidFromTime ?? DateTime.MinValue).Minute != (args.Value ?? DateTime.MinValue).Minute)
                {
                    // An earlier start, such as 09:30 against 10:00, makes the period longer.
                    isLonger = (args.Value ?? DateTime.MinValue) < (vp.ValidFromTime ?? DateTime.MinValue);
                    isShorter = (args.Value ?? DateTime.MinValue) > (vp.ValidFromTime ?? DateTime.MinValue);
                    break;
                }
                else if ((vp.ValidFromTime ?? DateTime.MinValue).Hour != (args.Value ?? DateTime.MinValue).Hour)
                {
                    isLonger = (args.Value ?? DateTime.MinValue) < (vp.ValidFromTime ?? DateTime.MinValue);
                    isShorter = (args.Value ?? DateTime.MinValue) > (vp.ValidFromTime ?? DateTime.MinValue);
                    break;
                }
                else
                {
                    return;
                }

            case nameof(vp.ValidToDate):
                isLonger = (args.Value ?? DateTime.MaxValue) > (vp.ValidToDate ?? DateTime.MaxValue);
                isShorter = (args.Value ?? DateTime.MaxValue) < (vp.ValidToDate ?? DateTime.MaxValue);
                break;

            case nameof(vp.ValidToTime):
                isLonger = (args.Value ?? DateTime.MaxValue) > (vp.ValidToTime ?? DateTime.MaxValue);
                isShorter = (args.Value ?? DateTime.MaxValue) < (vp.ValidToTime ?? DateTime.MaxValue);
                break;

            default:
                return;
        }

        // Equal values mean no change in length.
        if (!isLonger && !isShorter)
        {
            return;
        }

        // Detaching the handler means this period raises at most one shared-role notice.
        vp.ValidityChanging -= OnValidityPeriodChanged;

        if (isLonger)
        {
            NotificationTextSharedRoleValidityChanged = UsersStrings.ValidityMadeLongerAndRoleIsShared;
        }

        // isLonger and isShorter come from strict opposite comparisons, so at most one of them is
        // true.
        if (isShorter)
        {
            NotificationTextSharedRoleValidityChanged = UsersStrings.ValidityMadeShorterAndRoleIsShared;
        }

        NotifySharedRoleValidity = true;
    }

    /// <summary>
    /// Gets next auto generated id for validity period (since validity periods might be last to be deleted) 
    /// this is needed only if add new validity period button has been used multiple times
    /// </summary>
    /// <returns></returns>
    private int GetNextAutomationIdForValidityPeriod()
    {
        // For AutomationIds 1, 2 and 5 this returns 6. Max throws InvalidOperationException if
        // ValidityPeriods is empty.
        return ValidityPeriods.Max(v => v.AutomationId) + 1;
    }

    /// <summary>
    /// When private premise is saved this will save private role validity and its shared roles
    /// </summary>
    private void NotifyValidityPeriodChanged()
    {
        // Local start and end values are converted to UTC in each period's own selected time zone.
        // A missing zone id is stored as an empty string.
        var validityPeriods = ValidityPeriods
            .Where(vp => vp.IsEnded == false)
            .Select(vp => new ValidityPeriod(
            vp.Id,
            global::TimeZoneHelper.ConvertToUtc(vp.ConstructValidFromDateTime(), vp.SelectedTimeZoneId),
            global::TimeZoneHelper.ConvertToUtc(vp.ConstructValidToDateTime(), vp.SelectedTimeZoneId),
            vp.SelectedTimeZoneId ?? string.Empty
            ))
            .ToList();

        _messenger.Send(new RoleValidityPeriodChangedMessage(PrivateRole.Id, validityPeriods));

        // check if linked roles validity needs to be updated also
        foreach (var item in LinkedRoles.Where(x => x.IsSelected))
        {
            // Each selected linked role receives the same list instance as the private role.
            _messenger.Send(new RoleValidityPeriodChangedMessage(item.Id, validityPeriods));
        }

        var privateRolesValidityPeriods = ValidityPeriods
            .Where(vp => vp.IsEnded == false)
            .ToList();

        // This message carries the view models themselves, not the UTC-converted ValidityPeriod
        // values.
        _messenger.Send(new PrivatePremisesValidityChangedMessage(PrivateRole.Id, privateRolesValidityPeriods, SelectedTimeZone));
    }
}
