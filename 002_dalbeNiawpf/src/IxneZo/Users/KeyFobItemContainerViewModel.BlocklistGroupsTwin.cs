/*
 * Adds a nullable collection of blocklist group selection view models to the key fob item
 * container view model.
 */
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
/// A plain auto-property, so assigning a new collection raises no property-changed notification.
/// </summary>
public ObservableCollection<BlocklistGroupSelectionViewModel>? BlocklistGroups { get; set; }

}
