/*
 * Provides remove and undo commands for three groups of selected locking devices on this wizard
 * page. Each remove command moves devices out of SelectedLockingDevices into its own Removed
 * collection, clears their selection, notifies LockSelectionHandler, refreshes via
 * UpdateSelectedLocks and shows a banner whose text depends on the count. The matching undo
 * command puts every stored device back the same way, empties the collection, re-validates the
 * plan for the current action and resets the banner and list flags. Draft and online removals take
 * every matching device at once and replace the stored collection, while utilization removal takes
 * one device per call and keeps adding to it until undone.
 */
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Common.Mappers;
using JaldaTra.Shared.Locks;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace dalbeNia.wpf.IxneZo.Devices.Program {
    public partial class SelectStatePageViewModel : IxneZoWizardPageBase {

        [RelayCommand]
        private void RemoveDraftStateLocks() {
            // ToList takes a snapshot so the loop can remove items from SelectedLockingDevices;
            // enumerating the live Where query while removing from its source would throw
            // InvalidOperationException.
            RemovedDraftLocks = SelectedLockingDevices.Where(sa => sa.IsSelected == true && sa.WorkType == WorkType.Utilize).ToList();
            foreach (var draft in RemovedDraftLocks) {
                draft.IsSelected = false;
                // The handler sees the device after IsSelected is already false, so it receives
                // the deselected state.
                LockSelectionHandler?.Invoke(draft);
                SelectedLockingDevices.Remove(draft);
                UpdateSelectedLocks();
            }

            string programDevicesRemoved;
            // Exactly one device gets the fixed singular text; any other count, zero included,
            // goes through string.Format, so removing 3 devices formats ProgramDevicesRemoved with
            // 3.
            if (RemovedDraftLocks.Count == 1) {
                programDevicesRemoved = ProgramLocksStrings.DeviceRemovedFromSelection;
            }
            else {
                programDevicesRemoved = string.Format(ProgramLocksStrings.ProgramDevicesRemoved, RemovedDraftLocks.Count);
            }
            RemovedDaftLocksText = programDevicesRemoved;
            ShowDraftLocksRemoved = true;
            ShowOtaError = false;
            ShowDraftLockList = false;
            OnPropertyChanged(nameof(RemoveDraftStateLocks));
        }

        [RelayCommand]
        private void UndoRemoveDraftStateLocks() {
            // Restores every device from the last removal in the same order of steps as the
            // removal, but with IsSelected set back to true.
            foreach (var draft in RemovedDraftLocks) {
                draft.IsSelected = true;
                LockSelectionHandler?.Invoke(draft);
                SelectedLockingDevices.Add(draft);
                UpdateSelectedLocks();
            }
            // Clearing empties the stored list, so a second undo adds nothing back.
            RemovedDraftLocks.Clear();
            OnPropertyChanged(nameof(RemovedDraftLocks));
            // Check if selected locks quantity in plan when restoring
            if (SelectedAction == ProgrammingAction.Prepare)
                ValidatePrepareAction();

            ShowDraftLocksRemoved = false;
            // List visibility is taken from the current link text: only when it equals
            // ProgramDevicesOTAErrorHideDevices is the draft list shown again.
            if (LinkToHideOrShowDraftLocks == ProgramLocksStrings.ProgramDevicesOTAErrorHideDevices) {
                ShowDraftLockList = true;
            }
            else {
                ShowDraftLockList = false;
            }
        }

        [RelayCommand]
        private void RemoveOnlineModules() {
            // The online modules shown in OnlineModulesSelected; this is a snapshot for the
            // same reason as in RemoveDraftStateLocks.
            RemovedOnlineLocks = SelectedLockingDevices.Where(sa => sa.IsSelected == true && sa.LockType == DeviceType.OnlineModule).ToObservableCollection();
            foreach (var online in RemovedOnlineLocks) {
                online.IsSelected = false;
                LockSelectionHandler?.Invoke(online);
                SelectedLockingDevices.Remove(online);
                UpdateSelectedLocks();
            }

            string programDevicesRemoved;
            if (RemovedOnlineLocks.Count == 1) {
                programDevicesRemoved = ProgramLocksStrings.DeviceRemovedFromSelection;
            }
            else {
                programDevicesRemoved = string.Format(ProgramLocksStrings.ProgramDevicesRemoved, RemovedOnlineLocks.Count);
            }

            RemovedOnlineLocksText = programDevicesRemoved;
            ShowOnlineLocksRemoved = true;
            ShowProgramError = false;
            ShowOnlineLockList = false;
            OnPropertyChanged(nameof(RemoveOnlineModules));
        }

        [RelayCommand]
        private void UndoRemoveOnlineModules() {
            // RemovedOnlineLocks holds the snapshot from the last RemoveOnlineModules call, so
            // only that batch is restored.
            foreach (var online in RemovedOnlineLocks) {
                online.IsSelected = true;
                LockSelectionHandler?.Invoke(online);
                SelectedLockingDevices.Add(online);
                UpdateSelectedLocks();
            }
            RemovedOnlineLocks.Clear();
            OnPropertyChanged(nameof(RemovedOnlineLocks));
            // Check if selected locks quantity in plan when restoring
            if (SelectedAction == ProgrammingAction.Transfer)
                ValidateTransferAction();

            ShowOnlineLocksRemoved = false;
            ShowProgramError = true;
            if (LinkToHideOrShowOnlineLocks == ProgramLocksStrings.ProgramDevicesOTAErrorHideDevices) {
                ShowOnlineLockList = true;
            }
            else {
                ShowOnlineLockList = false;
            }
        }

        [RelayCommand]
        private void RemoveUtilizationLocks(Guid id) {
            // First throws InvalidOperationException when no selected device has this id, so the
            // id must come from a device still in SelectedLockingDevices.
            var lockToRemove = SelectedLockingDevices.First(sa => sa.Id == id);
            // Unlike the other two remove commands, this adds to the existing collection, so two
            // separate removals leave 2 items and one undo restores both.
            RemovedUtilizationOnlineLocks.Add(lockToRemove);
            lockToRemove.IsSelected = false;
            LockSelectionHandler?.Invoke(lockToRemove);
            SelectedLockingDevices.Remove(lockToRemove);
            UpdateSelectedLocks();

            // The count covers every device removed since the last undo, e.g. the second removal
            // shows the plural text with 2.
            RemovedUtilizationOnlineLocksText = RemovedUtilizationOnlineLocks.Count == 1
                ? ProgramLocksStrings.DeviceRemovedFromSelection
                : string.Format(ProgramLocksStrings.ProgramDevicesRemoved, RemovedUtilizationOnlineLocks.Count);

            ShowUtilizationLocksRemoved = true;
            ShowS50LocksRemoved = false;
            OnPropertyChanged(nameof(RemoveUtilizationLocks));
            // Re-validation here runs whatever SelectedAction is, whereas the undo path checks for
            // Transfer first.
            ValidateTransferAction();
        }

        [RelayCommand]
        private void UndoRemoveUtilizationLocks() {
            foreach (var online in RemovedUtilizationOnlineLocks) {
                online.IsSelected = true;
                LockSelectionHandler?.Invoke(online);
                SelectedLockingDevices.Add(online);
                UpdateSelectedLocks();
            }
            RemovedUtilizationOnlineLocks.Clear();
            OnPropertyChanged(nameof(RemovedUtilizationOnlineLocks));
            // Check if selected locks quantity in plan when restoring
            if (SelectedAction == ProgrammingAction.Transfer) {
                ValidateTransferAction();
            }

            ShowUtilizationLocksRemoved = false;
            ShowOnlyOneCanBeTransferredError = true;
            ShowTransferError = false;

            // The removal hid the S50 banner, so it is shown again only if RemovedS50Locks still
            // holds devices.
            if (RemovedS50Locks.Any()) {
                ShowS50LocksRemoved = true;
            }

            // As with the other lists, the link text decides whether the utilization lock list
            // reappears.
            if (LinkToHideOrShowUtilizationOnlineLocks == ProgramLocksStrings.ProgramDevicesOTAErrorHideDevices) {
                ShowMultipleUtilizationLockList = true;
            }
            else {
                ShowMultipleUtilizationLockList = false;
            }
        }
    }
}
