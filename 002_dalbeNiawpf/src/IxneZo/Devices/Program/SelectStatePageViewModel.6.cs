using System.Collections.Generic;
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Controls.Wizard;

namespace dalbeNia.wpf.IxneZo.Devices.Program;

public partial class SelectStatePageViewModel : IxneZoWizardPageBase
{
    [System.CodeDom.Compiler.GeneratedCode("CommunityToolkit.Mvvm.SourceGenerators.ObservablePropertyGenerator", "8.4.0.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public List<LockViewModel> RemovedS50Locks
    {
        get => _removedS50Locks;
        [System.Diagnostics.CodeAnalysis.MemberNotNull(nameof(_removedS50Locks))]
        set
        {
            if (!EqualityComparer<List<LockViewModel>>.Default.Equals(_removedS50Locks, value))
            {
                OnPropertyChanging(nameof(RemovedS50Locks));
                _removedS50Locks = value;
                OnPropertyChanged(nameof(RemovedS50Locks));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("CommunityToolkit.Mvvm.SourceGenerators.ObservablePropertyGenerator", "8.4.0.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public List<LockViewModel> RemovedUtilizationOnlineLocks
    {
        get => _removedUtilizationOnlineLocks;
        [System.Diagnostics.CodeAnalysis.MemberNotNull(nameof(_removedUtilizationOnlineLocks))]
        set
        {
            if (!EqualityComparer<List<LockViewModel>>.Default.Equals(_removedUtilizationOnlineLocks, value))
            {
                OnPropertyChanging(nameof(RemovedUtilizationOnlineLocks));
                _removedUtilizationOnlineLocks = value;
                OnPropertyChanged(nameof(RemovedUtilizationOnlineLocks));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("CommunityToolkit.Mvvm.SourceGenerators.ObservablePropertyGenerator", "8.4.0.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public DevicesRequiringAdditionalInfoViewModel DevicesRequiringAdditionalInfoViewModel
    {
        get => _devicesRequiringAdditionalInfoViewModel;
        [System.Diagnostics.CodeAnalysis.MemberNotNull(nameof(_devicesRequiringAdditionalInfoViewModel))]
        set
        {
            if (!EqualityComparer<DevicesRequiringAdditionalInfoViewModel>.Default.Equals(_devicesRequiringAdditionalInfoViewModel, value))
            {
                OnPropertyChanging(nameof(DevicesRequiringAdditionalInfoViewModel));
                _devicesRequiringAdditionalInfoViewModel = value;
                OnPropertyChanged(nameof(DevicesRequiringAdditionalInfoViewModel));
            }
        }
    }

    private void OnSelectedLockingDevicesChanged(ObservableCollection<LockViewModel> value)
    {
        DevicesRequiringAdditionalInfoViewModel.SelectedDevices = value;
        OnPropertyChanged(nameof(SelectedLockingDevicesCountText));
    }

    private void OnSelectedActionChanged(global::JaldaTra.Shared.Locks.ProgrammingAction value)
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

    /// <summary>
    ///     Gets an <see cref="IRelayCommand" /> instance wrapping <see cref="RemoveS50Locks" />.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("CommunityToolkit.Mvvm.SourceGenerators.RelayCommandGenerator", "8.4.0.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public global::CommunityToolkit.Mvvm.Input.IRelayCommand RemoveS50LocksCommand => removeS50LocksCommand ?? (removeS50LocksCommand = new global::CommunityToolkit.Mvvm.Input.RelayCommand(RemoveS50Locks));

    /// <summary>
    ///     Gets an <see cref="IRelayCommand" /> instance wrapping <see cref="RemoveN501ClearingLocks" />.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("CommunityToolkit.Mvvm.SourceGenerators.RelayCommandGenerator", "8.4.0.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public global::CommunityToolkit.Mvvm.Input.IRelayCommand RemoveN501ClearingLocksCommand => removeN501ClearingLocksCommand ?? (removeN501ClearingLocksCommand = new global::CommunityToolkit.Mvvm.Input.RelayCommand(RemoveN501ClearingLocks));

    /// <summary>
    ///     Gets an <see cref="IRelayCommand" /> instance wrapping <see cref="RemoveDraftStateLocks" />.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("CommunityToolkit.Mvvm.SourceGenerators.RelayCommandGenerator", "8.4.0.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public global::CommunityToolkit.Mvvm.Input.IRelayCommand RemoveDraftStateLocksCommand => removeDraftStateLocksCommand ?? (removeDraftStateLocksCommand = new global::CommunityToolkit.Mvvm.Input.RelayCommand(RemoveDraftStateLocks));

    /// <summary>
    ///     Gets an <see cref="IRelayCommand" /> instance wrapping <see cref="RemoveOnlineModules" />.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("CommunityToolkit.Mvvm.SourceGenerators.RelayCommandGenerator", "8.4.0.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public global::CommunityToolkit.Mvvm.Input.IRelayCommand RemoveOnlineModulesCommand => removeOnlineModulesCommand ?? (removeOnlineModulesCommand = new global::CommunityToolkit.Mvvm.Input.RelayCommand(RemoveOnlineModules));

    /// <summary>
    ///     Gets an <see cref="IRelayCommand" /> instance wrapping <see cref="RemoveUtilizationLocks" />.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("CommunityToolkit.Mvvm.SourceGenerators.RelayCommandGenerator", "8.4.0.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public global::CommunityToolkit.Mvvm.Input.IRelayCommand<global::System.Guid> RemoveUtilizationLocksCommand => removeUtilizationLocksCommand ?? (removeUtilizationLocksCommand = new global::CommunityToolkit.Mvvm.Input.RelayCommand<global::System.Guid>(RemoveUtilizationLocks));

    /// <summary>
    ///     Gets an <see cref="IRelayCommand" /> instance wrapping <see cref="UndoRemoveS50Locks" />.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("CommunityToolkit.Mvvm.SourceGenerators.RelayCommandGenerator", "8.4.0.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public global::CommunityToolkit.Mvvm.Input.IRelayCommand UndoRemoveS50LocksCommand => undoRemoveS50LocksCommand ?? (undoRemoveS50LocksCommand = new global::CommunityToolkit.Mvvm.Input.RelayCommand(UndoRemoveS50Locks));

    /// <summary>
    ///     Gets an <see cref="IRelayCommand" /> instance wrapping <see cref="UndoRemoveN501ClearingLocks" />.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("CommunityToolkit.Mvvm.SourceGenerators.RelayCommandGenerator", "8.4.0.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public global::CommunityToolkit.Mvvm.Input.IRelayCommand UndoRemoveN501ClearingLocksCommand => undoRemoveN501ClearingLocksCommand ?? (undoRemoveN501ClearingLocksCommand = new global::CommunityToolkit.Mvvm.Input.RelayCommand(UndoRemoveN501ClearingLocks));

    /// <summary>
    ///     Gets an <see cref="IRelayCommand" /> instance wrapping <see cref="UndoRemoveDraftStateLocks" />.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("CommunityToolkit.Mvvm.SourceGenerators.RelayCommandGenerator", "8.4.0.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public global::CommunityToolkit.Mvvm.Input.IRelayCommand UndoRemoveDraftStateLocksCommand => undoRemoveDraftStateLocksCommand ?? (undoRemoveDraftStateLocksCommand = new global::CommunityToolkit.Mvvm.Input.RelayCommand(UndoRemoveDraftStateLocks));

    /// <summary>
    ///     Gets an <see cref="IRelayCommand" /> instance wrapping <see cref="UndoRemoveOnlineModules" />.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("CommunityToolkit.Mvvm.SourceGenerators.RelayCommandGenerator", "8.4.0.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public global::CommunityToolkit.Mvvm.Input.IRelayCommand UndoRemoveOnlineModulesCommand => undoRemoveOnlineModulesCommand ?? (undoRemoveOnlineModulesCommand = new global::CommunityToolkit.Mvvm.Input.RelayCommand(UndoRemoveOnlineModules));

    /// <summary>
    ///     Gets an <see cref="IRelayCommand" /> instance wrapping <see cref="UndoRemoveUtilizationLocks" />.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("CommunityToolkit.Mvvm.SourceGenerators.RelayCommandGenerator", "8.4.0.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public global::CommunityToolkit.Mvvm.Input.IRelayCommand UndoRemoveUtilizationLocksCommand => undoRemoveUtilizationLocksCommand ?? (undoRemoveUtilizationLocksCommand = new global::CommunityToolkit.Mvvm.Input.RelayCommand(UndoRemoveUtilizationLocks));

    /// <summary>
    ///     Gets an <see cref="IRelayCommand" /> instance wrapping <see cref="ShowS50LocksClicked" />.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("CommunityToolkit.Mvvm.SourceGenerators.RelayCommandGenerator", "8.4.0.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public global::CommunityToolkit.Mvvm.Input.IRelayCommand ShowS50LocksClickedCommand => showS50LocksClickedCommand ?? (showS50LocksClickedCommand = new global::CommunityToolkit.Mvvm.Input.RelayCommand(ShowS50LocksClicked));

    /// <summary>
    ///     Gets an <see cref="IRelayCommand" /> instance wrapping <see cref="ShowOnlineLocksClicked" />.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("CommunityToolkit.Mvvm.SourceGenerators.RelayCommandGenerator", "8.4.0.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public global::CommunityToolkit.Mvvm.Input.IRelayCommand ShowOnlineLocksClickedCommand => showOnlineLocksClickedCommand ?? (showOnlineLocksClickedCommand = new global::CommunityToolkit.Mvvm.Input.RelayCommand(ShowOnlineLocksClicked));

    /// <summary>
    ///     Gets an <see cref="IRelayCommand" /> instance wrapping <see cref="ShowDraftStateLocksClicked" />.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("CommunityToolkit.Mvvm.SourceGenerators.RelayCommandGenerator", "8.4.0.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public global::CommunityToolkit.Mvvm.Input.IRelayCommand ShowDraftStateLocksClickedCommand => showDraftStateLocksClickedCommand ?? (showDraftStateLocksClickedCommand = new global::CommunityToolkit.Mvvm.Input.RelayCommand(ShowDraftStateLocksClicked));

    /// <summary>
    ///     Gets an <see cref="IRelayCommand" /> instance wrapping <see cref="ShowN501ClearingLocksClicked" />.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("CommunityToolkit.Mvvm.SourceGenerators.RelayCommandGenerator", "8.4.0.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public global::CommunityToolkit.Mvvm.Input.IRelayCommand ShowN501ClearingLocksClickedCommand => showN501ClearingLocksClickedCommand ?? (showN501ClearingLocksClickedCommand = new global::CommunityToolkit.Mvvm.Input.RelayCommand(ShowN501ClearingLocksClicked));
}
