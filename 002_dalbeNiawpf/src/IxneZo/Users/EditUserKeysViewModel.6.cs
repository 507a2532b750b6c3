using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.ValidationAttributes;
using JaldaTra.Application.Keys;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Users;

public partial class EditUserKeysViewModel : IxneZoWizardPageBase, IDisposable
{
    [ObservableProperty]
    string _k5KeyCheckboxText = default!;

    /// <summary>
    /// Starts at 1, so a new selection begins with one fob rather than zero.
    /// </summary>
    [ObservableProperty]
    int _keyFobCount = 1;

    [ObservableProperty]
    int _k5KeyCount = 1;

    [ObservableProperty]
    ICollection<RoleAssignmentInformation> _roleInformationForCombinedShares = default!;

    [ObservableProperty]
    ICollection<RoleAssignmentInformation> _originallyAssignedRoles = default!;

    [ObservableProperty]
    Key _phoneKey;

    [ObservableProperty]
    ICollectionView _keyFobControlsCollectionView;

    [ObservableProperty]
    ICollectionView _k5KeyControlsCollectionView;

    /// <summary>
    /// Only the three selection flags carry TrackForChanges; counts, roles and control views do
    /// not.
    /// </summary>
    [TrackForChanges]
    [ObservableProperty]
    bool _isPhoneKeySelected;

    /// <summary>
    /// Selecting or clearing key fobs also raises a change for KeyFobCount, so anything bound to
    /// the count re-reads it when the selection flips.
    /// </summary>
    [TrackForChanges]
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(KeyFobCount))]
    bool _isKeyFobSelected;

    /// <summary>
    /// Same pairing as key fobs: toggling this raises a change for K5KeyCount.
    /// </summary>
    [TrackForChanges]
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(K5KeyCount))]
    bool _isK5KeySelected;
}
