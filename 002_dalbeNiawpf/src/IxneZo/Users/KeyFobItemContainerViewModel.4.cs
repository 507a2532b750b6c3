using System;
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Keys.BlocklistGroups;
using JaldaTra.Shared.Keys;

namespace dalbeNia.wpf.IxneZo.Users;

public partial class KeyFobItemContainerViewModel : ObservableValidatorBase, IDisposable
{
/// <summary>
/// The generator turns each annotated field into a public property that raises change notification;
/// assign the property, or bindings miss the update.
/// </summary>
[ObservableProperty]
private double _memoryUsagePercentage;

[ObservableProperty]
private double _memoryLimitPercentage;

[ObservableProperty]
private ObservableCollection<string> _locks;

[ObservableProperty]
private int _lockCount;

[ObservableProperty]
private KeyProgrammingState _keyState;

[ObservableProperty]
private BlockingState _blockingState;

/// <summary>
/// Plain auto-property: replacing the collection raises no change notification, so bindings see
/// only edits to the existing instance.
/// </summary>
public ObservableCollection<BlocklistGroupSelectionViewModel>? BlocklistGroups { get; set; }

[ObservableProperty]
private bool _isBlocklistGroupSelectionVisible;

[ObservableProperty]
private string _showLocksButtonText;

[ObservableProperty]
private ObservableCollection<Role> _selectedRoles;

[ObservableProperty]
private ObservableCollection<BlocklistGroupSelectionViewModel> _selectableBlocklistGroups;

[ObservableProperty]
private ObservableCollection<BlocklistGroup> _blocklistGroupsFilteredByRoles;
}
