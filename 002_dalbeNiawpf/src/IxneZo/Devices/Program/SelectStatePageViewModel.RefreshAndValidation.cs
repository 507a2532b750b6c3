/*
 * Resets and re-validates the wizard page where the user picks a programming action for the
 * selected locking devices. Refresh clears every removal list, message and visibility flag and
 * defaults to Prepare. It switches to Program or Transfer only when the draft-state count plus the
 * N501 clearing count equals the selected count. The matching Validate method then sets the error
 * flags and InvalidLocksListErrorText, which CanGoToNextPage reads. The remove and undo helpers
 * change SelectedLockingDevices and call UpdateSelectedLocks, so bindings to the derived selection
 * properties are refreshed.
 */
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Controls.Wizard;
using JaldaTra.Application.Common.Wizards;
using JaldaTra.Shared.Locks;

namespace dalbeNia.wpf.IxneZo.Devices.Program;

public partial class SelectStatePageViewModel : IxneZoWizardPageBase
{
  public void Refresh()
  {
    Description = string.Format(ProgramLocksStrings.SelectActionPageDescription, SelectedLockingDevices.Count);
    RemovedS50Locks.Clear();
    RemovedDraftLocks.Clear();
    RemovedOnlineLocks.Clear();
    RemovedN501ClearingDevices.Clear();
    RemovedUtilizationOnlineLocks.Clear();
    DevicesRequiringAdditionalInfoViewModel.RemovedDevicesWithMissingInfo.Clear();
    ShowDraftLocksRemoved = false;
    ShowN501ClearingDevicesRemoved = false;
    RemovedDaftLocksText = String.Empty;
    RemovedN501ClearingDevicesText = String.Empty;
    RemovedUtilizationOnlineLocksText = String.Empty;
    ShowDraftLockList = false;
    ShowN501ClearingLockList = false;
    ShowMultipleUtilizationLockList = false;
    ShowProgramError = false;
    ShowTransferError = false;
    ShowN501ClearingError = false;
    ShowOtaError = false;
    ShowOnlyOneCanBeTransferredError = false;
    ShowS50LockList = false;
    ShowOnlineLockList = false;
    ShowOnlineLocksRemoved = false;
    ShowS50LocksRemoved = false;
    RemovedOnlineLocksText = String.Empty;
    RemovedS50LocksText = String.Empty;
    ShowUtilizationLocksRemoved = false;
    LinkToHideOrShowDraftLocks = ProgramLocksStrings.ProgramDevicesOTAErrorShowDevices;
    LinkToHideOrShowMarkedForClearingN501Devices = ProgramLocksStrings.ProgramDevicesOTAErrorShowDevices;
    LinkToHideOrShowOnlineLocks = ProgramLocksStrings.ProgramDevicesOTAErrorShowDevices;
    LinkToHideOrShowS50Locks = ProgramLocksStrings.ProgramDevicesOTAErrorShowDevices;
    LinkToHideOrShowUtilizationOnlineLocks = ProgramLocksStrings.ProgramDevicesOTAErrorShowDevices;
    ShowOtaAction = true;
    SelectedAction = ProgrammingAction.Prepare;

    // Example: with 3 selected devices, 2 in draft state and 1 N501 clearing task, 2 + 1 == 3, so
    // the OTA action is hidden and the choice depends on which module kinds are present.
    if (LockingDevicesInDraftState.Count + N501ClearingTasksSelected.Count == SelectedLockingDevices.Count)
    {
      ShowOtaAction = false;

      // S50 locks are checked before online modules, so a selection containing both is validated
      // as Program.
      if (S50LocksSelected.Any())
      {
        SelectedAction = ProgrammingAction.Program;
        ValidateProgramAction();
      }
      else if (OnlineModulesSelected.Any())
      {
        SelectedAction = ProgrammingAction.Transfer;
        ValidateTransferAction();
      }
    }

    // Reached both in the default case and when the branch above found neither S50 locks nor
    // online modules, since SelectedAction then stays Prepare.
    if (SelectedAction == ProgrammingAction.Prepare)
    {
      ValidatePrepareAction();
    }

    OnPropertyChanged(nameof(Refresh));
  }

  public bool CanGoToNextPage()
  {
    var anyDevicesWithMissingInfo = DevicesRequiringAdditionalInfoViewModel.HasDevicesWithActuallyMissingInfo();

    // Full validation of every device only runs when missing info exists, but the missing-info
    // result blocks navigation either way.
    if (anyDevicesWithMissingInfo)
    {
      DevicesRequiringAdditionalInfoViewModel.ValidateAllDevices();
    }

    // The flags are only as current as the last Refresh, Validate, remove or undo call.
    return !(ShowProgramError || ShowTransferError || ShowOnlyOneCanBeTransferredError || ShowOtaError || ShowN501ClearingError || anyDevicesWithMissingInfo);
  }

  private void ValidateProgramAction()
  {
    // Program is rejected as soon as one online module is in the selection; otherwise the flag and
    // error text are cleared.
    if (OnlineModulesSelected.Count > 0)
    {
      ShowProgramError = true;
      InvalidLocksListErrorText = new ActionItem()
      {
        Text = ProgramLocksStrings.InvalidStateCannotProgramOnlineModules,
        Type = ActionItemIconType.None
      };
    }
    else
    {
      ShowProgramError = false;
      InvalidLocksListErrorText = new ActionItem()
      {
        Text = string.Empty,
        Type = ActionItemIconType.None
      };
    }
  }

  private void ValidateTransferAction()
  {
    // The S50 check comes first, so with S50 locks and two utilized online modules selected only
    // ShowTransferError is set.
    if (S50LocksSelected.Count > 0)
    {
      ShowTransferError = true;
      InvalidLocksListErrorText = new ActionItem()
      {
        Text = ProgramLocksStrings.OnlyOnlineModulesCanBeTransferred,
        Type = ActionItemIconType.None
      };
    }
    else if (UtilizeOnlineModulesSelected.Count > 1)
    {
      ShowOnlyOneCanBeTransferredError = true;
      InvalidLocksListErrorText = new ActionItem()
      {
        Text = ProgramLocksStrings.OnlyOneLockCanBeTransferred,
        Type = ActionItemIconType.None
      };
    }
    else
    {
      // Both transfer flags are cleared here because either branch above may have set one of them.
      ShowTransferError = false;
      ShowOnlyOneCanBeTransferredError = false;
      InvalidLocksListErrorText = new ActionItem()
      {
        Text = string.Empty,
        Type = ActionItemIconType.None
      };
    }
  }

  private void ValidatePrepareAction()
  {
    // Draft-state devices take precedence: with draft and N501 clearing devices both selected,
    // only the OTA error is shown.
    switch (LockingDevicesInDraftState.Any(), N501ClearingTasksSelected.Any())
    {
      case (true, _):
        InvalidLocksListErrorText = new ActionItem()
        {
          Text = ProgramLocksStrings.ProgramDevicesOTAErrorDeviceList,
          Type = ActionItemIconType.None
        };
        ShowOtaError = true;
        break;
      case (_, true):
        InvalidLocksListErrorText = new ActionItem()
        {
          Text = ProgramLocksStrings.ProgramDeviceOTAN501ClearingError,
          Type = ActionItemIconType.None
        };
        ShowN501ClearingError = true;
        break;
      // Only the text is emptied here; ShowOtaError and ShowN501ClearingError keep their current
      // values.
      default:
        InvalidLocksListErrorText = new ActionItem()
        {
          Text = string.Empty,
          Type = ActionItemIconType.None
        };
        break;
    }
  }

  private void UpdateSelectedLocks()
  {
    // Called after every change to SelectedLockingDevices so the views bound to the derived counts
    // and subsets are updated.
    OnPropertyChanged(nameof(SelectedLockingDevices));
    OnPropertyChanged(nameof(SelectedLockingDevicesCountText));
    OnPropertyChanged(nameof(OnlineModulesSelected));
    OnPropertyChanged(nameof(S50LocksSelected));
    OnPropertyChanged(nameof(AmountOfDraftStateLocks));
    OnPropertyChanged(nameof(UtilizeOnlineModulesSelected));
    OnPropertyChanged(nameof(N501ClearingTasksSelected));
    OnPropertyChanged(nameof(LockingDevicesInDraftState));
  }

  private void RemoveDeviceWithMissingInfo(LockViewModel device)
  {
    // The device is deselected before LockSelectionHandler runs, so the handler sees its new
    // state.
    device.IsSelected = false;
    LockSelectionHandler?.Invoke(device);

    SelectedLockingDevices.Remove(device);
    UpdateSelectedLocks();
    OnPropertyChanged(nameof(ShowDevicesRequiringAdditionalInfo));
  }

  private void UndoRemoveDevicesWithMissingInfo()
  {
    // Iterates a ToList snapshot, so the loop is not affected if the removed-devices collection
    // changes while it runs.
    foreach (var device in DevicesRequiringAdditionalInfoViewModel.RemovedDevicesWithMissingInfo.ToList())
    {
      device.IsSelected = true;
      LockSelectionHandler?.Invoke(device);
      SelectedLockingDevices.Add(device);
    }

    UpdateSelectedLocks();
    OnPropertyChanged(nameof(ShowDevicesRequiringAdditionalInfo));
  }

  [RelayCommand]
  private void RemoveN501ClearingLocks()
  {
    // Replaces any earlier removal list with the currently selected devices whose product code is
    // N501 and whose work type is Clear.
    RemovedN501ClearingDevices = SelectedLockingDevices.Where(sa => sa.IsSelected && sa is { ProductCode: "N501", WorkType: WorkType.Clear }).ToList();

    foreach (var device in RemovedN501ClearingDevices)
    {
      device.IsSelected = false;
      LockSelectionHandler?.Invoke(device);

      SelectedLockingDevices.Remove(device);
      UpdateSelectedLocks();
    }

    // Only exactly one removed device uses the singular message; zero or several use the formatted
    // count, e.g. 0 or 4.
    switch (RemovedN501ClearingDevices.Count)
    {
      case 1:
        RemovedN501ClearingDevicesText = ProgramLocksStrings.DeviceRemovedFromSelection;
        break;
      default:
        RemovedN501ClearingDevicesText = string.Format(ProgramLocksStrings.ProgramDevicesRemoved, RemovedN501ClearingDevices.Count);
        break;
    }

    ShowN501ClearingDevicesRemoved = true;
    ShowN501ClearingError = false;
    ShowN501ClearingLockList = false;
    OnPropertyChanged(nameof(RemoveN501ClearingLocks));
  }

  [RelayCommand]
  private void UndoRemoveN501ClearingLocks()
  {
    // Re-adds each device removed by RemoveN501ClearingLocks and raises the selection
    // notifications for each one.
    foreach (var device in RemovedN501ClearingDevices)
    {
      device.IsSelected = true;
      LockSelectionHandler?.Invoke(device);
      SelectedLockingDevices.Add(device);

      UpdateSelectedLocks();
    }

    RemovedN501ClearingDevices.Clear();
    OnPropertyChanged(nameof(RemovedN501ClearingDevices));

    // Prepare is re-validated so the N501 clearing error can reappear now that those devices are
    // selected again.
    if (SelectedAction == ProgrammingAction.Prepare)
    {
      ValidatePrepareAction();
    }

    ShowN501ClearingDevicesRemoved = false;
    // The device list is shown again only if its link text currently reads "hide", meaning the
    // list was expanded before.
    ShowN501ClearingLockList = LinkToHideOrShowMarkedForClearingN501Devices == ProgramLocksStrings.ProgramDevicesOTAErrorHideDevices;
  }
}
