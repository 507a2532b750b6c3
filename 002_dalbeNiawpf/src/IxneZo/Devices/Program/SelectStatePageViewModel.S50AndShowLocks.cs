/*
 * Commands on the wizard page's view model that drop selected S50 locks and stand-alone readers
 * from the selection, put them back, and expand or collapse several device lists. RemoveS50Locks
 * stores what it drops in RemovedS50Locks, and UndoRemoveS50Locks walks that list to reselect the
 * items and then empties it. Each toggle command compares a link text with the localized hide
 * string, then swaps the text and sets the matching list flag.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using JaldaTra.Application.Common;
using JaldaTra.Shared.Locks;
using dalbeNia.wpf.Controls.Wizard;
using System.Linq;

namespace dalbeNia.wpf.IxneZo.Devices.Program;

public partial class SelectStatePageViewModel : IxneZoWizardPageBase
{
    [RelayCommand]
    private void RemoveS50Locks()
    {
        // ToList takes a snapshot because the loop below removes from SelectedLockingDevices and
        // cannot enumerate it while doing so. It also replaces any earlier undo list. Only
        // non-null, selected S50 locks and stand-alone readers (as in S50LocksSelected) are taken.
        RemovedS50Locks = SelectedLockingDevices
            .Where(sa => sa != null &&
                         sa.IsSelected &&
                         (sa.LockType == DeviceType.S50 ||
                          sa.LockType == DeviceType.S50StandAloneReader))
            .ToList();
        
        // The message is built before the loop, from the snapshot's count: 1 gives the singular
        // text, while 3 gives ProgramDevicesRemoved formatted with 3. An empty snapshot also takes
        // the formatted branch, with 0.
        var removedS50LocksText = RemovedS50Locks.Count == 1
            ? ProgramLocksStrings.DeviceRemovedFromSelection
            : string.Format(ProgramLocksStrings.ProgramDevicesRemoved, RemovedS50Locks.Count);
        
        foreach (var item in RemovedS50Locks)
        {
            // The item is deselected before LockSelectionHandler is called, so the handler sees it
            // already unselected.
            item.IsSelected = false;
            if (LockSelectionHandler != null)
                LockSelectionHandler(item);
            SelectedLockingDevices.Remove(item);
            // The selected locks are recomputed after each item, not once after the loop.
            UpdateSelectedLocks();
        }
        
        // The banner is shown, both errors are hidden and the S50 list collapses. Transfer
        // validation reruns here whatever SelectedAction is.
        RemovedS50LocksText = removedS50LocksText;
        ShowS50LocksRemoved = true;
        ShowTransferError = false;
        ShowOnlyOneCanBeTransferredError = false;
        ShowS50LockList = false;
        OnPropertyChanged(nameof(RemoveS50Locks));
        ValidateTransferAction();
    }

    [RelayCommand]
    private void UndoRemoveS50Locks()
    {
        // This mirrors the removal in reverse order of steps: reselect, notify the handler, then
        // re-add. Restored items go back at the end of SelectedLockingDevices.
        foreach (var item in RemovedS50Locks)
        {
            item.IsSelected = true;

            if (LockSelectionHandler != null)
            {
                LockSelectionHandler(item);
            }

            SelectedLockingDevices.Add(item);
            UpdateSelectedLocks();
        }
        // The list is cleared in place, so a second undo restores nothing. The property change is
        // raised by hand because clearing in place does not pass through a setter.
        RemovedS50Locks.Clear();
        OnPropertyChanged(nameof(RemovedS50Locks));
        ShowS50LocksRemoved = false;
        ShowOnlyOneCanBeTransferredError = false;

        // Only the Transfer and Program actions are revalidated. Any other action skips
        // validation.
        if (SelectedAction == ProgrammingAction.Transfer)
        {
            ValidateTransferAction();
        }
        if(SelectedAction == ProgrammingAction.Program)
        {
            ValidateProgramAction();
        }
        // If the link still shows the hide text, the list was expanded before the removal
        // collapsed it, so it is expanded again.
        ShowS50LockList = LinkToHideOrShowS50Locks == ProgramLocksStrings.ProgramDevicesOTAErrorHideDevices;
    }

    [RelayCommand]
    private void ShowDraftStateLocksClicked()
    {
        // Any link value other than the hide string, null included, counts as collapsed, so that
        // click expands the list.
        if (LinkToHideOrShowDraftLocks == ProgramLocksStrings.ProgramDevicesOTAErrorHideDevices)
        {
            LinkToHideOrShowDraftLocks = ProgramLocksStrings.ProgramDevicesOTAErrorShowDevices;

            ShowDraftLockList = false;
        }
        else
        {
            LinkToHideOrShowDraftLocks = ProgramLocksStrings.ProgramDevicesOTAErrorHideDevices;

            ShowDraftLockList = true;
        }

        OnPropertyChanged(nameof(ShowDraftStateLocksClicked));
    }

    [RelayCommand]
    private void ShowN501ClearingLocksClicked()
    {
        // Same toggle, for N501 devices marked for clearing.
        if (LinkToHideOrShowMarkedForClearingN501Devices == ProgramLocksStrings.ProgramDevicesOTAErrorHideDevices)
        {
            LinkToHideOrShowMarkedForClearingN501Devices = ProgramLocksStrings.ProgramDevicesOTAErrorShowDevices;

            ShowN501ClearingLockList = false;
        }
        else
        {
            LinkToHideOrShowMarkedForClearingN501Devices = ProgramLocksStrings.ProgramDevicesOTAErrorHideDevices;

            ShowN501ClearingLockList = true;
        }

        OnPropertyChanged(nameof(ShowN501ClearingLocksClicked));
    }

    [RelayCommand]
    private void ShowOnlineLocksClicked()
    {
        // Same toggle, for online locks.
        if (LinkToHideOrShowOnlineLocks == ProgramLocksStrings.ProgramDevicesOTAErrorHideDevices)
        {
            LinkToHideOrShowOnlineLocks = ProgramLocksStrings.ProgramDevicesOTAErrorShowDevices;

            ShowOnlineLockList = false;
        }
        else
        {
            LinkToHideOrShowOnlineLocks = ProgramLocksStrings.ProgramDevicesOTAErrorHideDevices;

            ShowOnlineLockList = true;
        }

        OnPropertyChanged(nameof(ShowOnlineLocksClicked));
    }

    [RelayCommand]
    private void ShowS50LocksClicked()
    {
        // UndoRemoveS50Locks reads this same link text to restore the S50 list's visibility.
        if (LinkToHideOrShowS50Locks == ProgramLocksStrings.ProgramDevicesOTAErrorHideDevices)
        {
            LinkToHideOrShowS50Locks = ProgramLocksStrings.ProgramDevicesOTAErrorShowDevices;

            ShowS50LockList = false;
        }
        else
        {
            LinkToHideOrShowS50Locks = ProgramLocksStrings.ProgramDevicesOTAErrorHideDevices;

            ShowS50LockList = true;
        }

        OnPropertyChanged(nameof(ShowS50LocksClicked));
    }

    [RelayCommand]
    private void ShowUtilizationLocksClicked()
    {
        // The utilization link drives ShowMultipleUtilizationLockList.
        if (LinkToHideOrShowUtilizationOnlineLocks == ProgramLocksStrings.ProgramDevicesOTAErrorHideDevices)
        {
            LinkToHideOrShowUtilizationOnlineLocks = ProgramLocksStrings.ProgramDevicesOTAErrorShowDevices;

            ShowMultipleUtilizationLockList = false;
        }
        else
        {
            LinkToHideOrShowUtilizationOnlineLocks = ProgramLocksStrings.ProgramDevicesOTAErrorHideDevices;

            ShowMultipleUtilizationLockList = true;
        }

        OnPropertyChanged(nameof(ShowUtilizationLocksClicked));
    }
}
