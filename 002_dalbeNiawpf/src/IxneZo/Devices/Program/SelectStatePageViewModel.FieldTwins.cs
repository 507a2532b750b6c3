/*
 * Declares observable state for a wizard page: link captions, texts about removed items, and lists
 * of removed LockViewModel entries. The CommunityToolkit generator turns each field into a public
 * property that raises PropertyChanged when set.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.Controls.Wizard;

namespace dalbeNia.wpf.IxneZo.Devices.Program;

public partial class SelectStatePageViewModel : IxneZoWizardPageBase
{
    /// <summary>
    /// The generated setter notifies only when the new value differs from the stored one.
    /// </summary>
    [ObservableProperty]
    private string _linkToHideOrShowOnlineLocks;

    [ObservableProperty]
    private string _linkToHideOrShowUtilizationOnlineLocks;

    [ObservableProperty]
    private string _linkToHideOrShowMarkedForClearingN501Devices;

    [ObservableProperty]
    private string _removedDaftLocksText;

    [ObservableProperty]
    private string _removedN501ClearingDevicesText;

    [ObservableProperty]
    private string _removedOnlineLocksText;

    [ObservableProperty]
    private string _removedS50LocksText;

    [ObservableProperty]
    private string _removedUtilizationOnlineLocksText;

    /// <summary>
    /// Bindings see a change only when the List itself is replaced, not when items are added in
    /// place.
    /// </summary>
    [ObservableProperty]
    private List<LockViewModel> _removedDraftLocks;

    [ObservableProperty]
    private List<LockViewModel> _removedN501ClearingDevices;

    /// <summary>
    /// Unlike the List fields, this collection also notifies bindings when items are added or
    /// removed.
    /// </summary>
    [ObservableProperty]
    private ObservableCollection<LockViewModel> _removedOnlineLocks;
}
