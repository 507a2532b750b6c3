using System.Collections.Generic;
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Controls.Wizard;

namespace dalbeNia.wpf.IxneZo.Devices.Program;

public partial class SelectStatePageViewModel : IxneZoWizardPageBase
{
    partial void OnSelectedLockingDevicesChanged(ObservableCollection<LockViewModel> value)
    {
        DevicesRequiringAdditionalInfoViewModel.SelectedDevices = value;
        OnPropertyChanged(nameof(SelectedLockingDevicesCountText));
    }

    partial void OnSelectedActionChanged(global::JaldaTra.Shared.Locks.ProgrammingAction value)
    {
        ShowDraftLocksRemoved = false;
        ShowOnlineLocksRemoved = false;
        ShowS50LocksRemoved = false;
        ShowProgramError = false;
        ShowTransferError = false;
        ShowOnlyOneCanBeTransferredError = false;
        ShowOtaError = false;
        ShowN501ClearingError = false;

        switch (value)
        {
            case global::JaldaTra.Shared.Locks.ProgrammingAction.Prepare:
                ValidatePrepareAction();
                break;

            case global::JaldaTra.Shared.Locks.ProgrammingAction.Program:
                ValidateProgramAction();
                break;

            case global::JaldaTra.Shared.Locks.ProgrammingAction.Transfer:
                ValidateTransferAction();
                break;
        }
    }
}
