#nullable enable

using System;
using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.Common;

namespace dalbeNia.wpf.IxneZo.Users;

public partial class KeyFobItemContainerViewModel : ObservableValidatorBase, IDisposable
{

    [ObservableProperty]
    private bool _isKeepCurrentStateSelected;

    [ObservableProperty]
    private bool _isProgramKeyOtaSelected;

    [ObservableProperty]
    private bool _isProgramKeySelected;

    /// <summary>
    /// Nullable, so bindings can see an unset state besides shown and hidden.
    /// </summary>
    [ObservableProperty]
    private bool? _isKeyFobDeleteButtonVisible;

    [ObservableProperty]
    private bool _isMemoryFull;

    [ObservableProperty]
    private bool _isKeyActionSelectionVisible;

    /// <summary>
    /// Setting this also raises a change notification for IsKeyFobDeleteButtonVisible, so bindings
    /// re-read delete-button visibility whenever clear-button visibility changes.
    /// </summary>
    [NotifyPropertyChangedFor(nameof(IsKeyFobDeleteButtonVisible))]
    [ObservableProperty]
    private bool? _isKeyFobClearButtonVisible;

    [ObservableProperty]
    private bool _isKeyFobSetToBeCleared;

    [ObservableProperty]
    private bool _isKeyContainerHeaderVisible;

    [ObservableProperty]
    private bool _isKeyContainerVisible;

    [ObservableProperty]
    private bool _isKeyFobActionsEnabled;
}
