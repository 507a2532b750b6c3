/*
 * Works out which selected lock devices still need extra information, keeps them in
 * DevicesWithMissingInfo, and remembers values typed into one watched property so they survive a
 * rebuild of that list. UpdateDevicesRequiringAdditionalInfo is the central step: it runs when
 * SelectedDevices is replaced, after a removal and after an undo, and it moves the PropertyChanged
 * subscriptions onto the rebuilt list. OnDevicePropertyChanged feeds TrackPropertyChange, which
 * stores non-empty values per device Id, and RestoreUnsavedProperties writes them back into
 * devices whose property is empty. Removal and undo first call optional host handlers, then update
 * RemovedDevicesWithMissingInfo, which drives the message text and IsVisible.
 */
namespace dalbeNia.wpf.IxneZo.Devices.Program;

using System.Collections.ObjectModel;
using System.ComponentModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.Linq;
using System.Collections.Generic;
using System;

public partial class DevicesRequiringAdditionalInfoViewModel : ObservableObject, IDisposable
{
    /// <summary>
    /// Assigning a new collection triggers OnSelectedDevicesChanged, which rebuilds the
    /// missing-info list.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(RemovedDevicesWithMissingInfoText), nameof(IsVisible))]
    private ObservableCollection<LockViewModel> _selectedDevices = [];

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(RemovedDevicesWithMissingInfoText), nameof(IsVisible))]
    private ObservableCollection<LockViewModel> _devicesWithMissingInfo = [];

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(RemovedDevicesWithMissingInfoText), nameof(IsVisible))]
    private ObservableCollection<LockViewModel> _removedDevicesWithMissingInfo = [];

    [ObservableProperty] private Action<LockViewModel> _deviceRemovalHandler;
    [ObservableProperty] private Action _undoRemovalHandler;

    private bool _disposed;

    /// <summary>
    /// By default a device needs info when its ProductCode is null or empty; callers can replace
    /// the test.
    /// </summary>
    public Func<LockViewModel, bool> MissingInfoPredicate { get; set; } = device => string.IsNullOrEmpty(device.ProductCode);
    /// <summary>
    /// Only PropertyChanged events with this name are recorded, and the name must match a public
    /// property of the device type because TrackPropertyChange looks it up by reflection.
    /// </summary>
    public string PropertyToWatch { get; set; } = "SelectedProductCode";
    public bool IsVisible => DevicesWithMissingInfo.Count > 0 || RemovedDevicesWithMissingInfo.Count > 0;
    public string RemovedDevicesWithMissingInfoText
    {
        get
        {
            // Example: nothing selected, nothing listed and 3 removed gives the all-removed text;
            // exactly 1 removed otherwise gives the singular text; 0 or 2 and more are formatted
            // with the count.
            if (SelectedDevices.Count == 0 && DevicesWithMissingInfo.Count == 0 && RemovedDevicesWithMissingInfo.Count > 0)
            {
                return ProgramLocksStrings.AllDevicesRemovedFromSelection;
            }

            if (RemovedDevicesWithMissingInfo.Count == 1)
            {
                return ProgramLocksStrings.DeviceRemovedFromSelection;
            }

            return string.Format(ProgramLocksStrings.ProgramDevicesRemoved, RemovedDevicesWithMissingInfo.Count);
        }
    }

    private readonly HashSet<Guid> _initiallyMissingDeviceIds = [];
    private readonly Dictionary<Guid, Dictionary<string, object>> _unsavedPropertyValues = [];

    public bool HasDevicesWithActuallyMissingInfo()
    {
        // Re-evaluates the predicate, so a device kept in the list only because it was initially
        // missing or has stored values no longer counts once it is filled in.
        return DevicesWithMissingInfo.Any(device => MissingInfoPredicate(device));
    }

    public bool ValidateAllDevices()
    {
        bool success = true;
        // Does not stop at the first failure, so ValidateAll(true) runs on every listed device.
        foreach (var device in DevicesWithMissingInfo)
        {
            if (!device.ValidateAll(true)) success = false;
        }

        return success;
    }

    public void UpdateDevicesRequiringAdditionalInfo()
    {
        // Ids are only added here and cleared only in Dispose, so a device stays listed after the
        // user fills it in rather than disappearing mid-edit.
        foreach (var device in SelectedDevices.Where(MissingInfoPredicate).ToList())
        {
            _initiallyMissingDeviceIds.Add(device.Id);
        }

        // Keep devices that were missing info initially or still have unsaved changes
        var devicesWithMissingInfo = SelectedDevices
            .Where(d => this._initiallyMissingDeviceIds.Contains(d.Id) || this._unsavedPropertyValues.ContainsKey(d.Id))
            .ToList();

        // Earlier recorded values are written back before the new list is published, filling only
        // properties that are currently empty.
        foreach (var device in devicesWithMissingInfo)
        {
            if (_unsavedPropertyValues.TryGetValue(device.Id, out var propertyValues))
            {
                RestoreUnsavedProperties(device, propertyValues);
            }
        }

        // Unsubscribes the old list before replacing it so a device present in both lists is not
        // handled twice for one change.
        foreach (var device in DevicesWithMissingInfo)
        {
            device.PropertyChanged -= OnDevicePropertyChanged;
        }

        DevicesWithMissingInfo = new ObservableCollection<LockViewModel>(devicesWithMissingInfo);

        foreach (var device in DevicesWithMissingInfo)
        {
            device.PropertyChanged += OnDevicePropertyChanged;
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Detaching the handlers stops the devices from holding a reference to this instance; the
    /// backing fields are cleared directly, so no change notifications are raised.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (!_disposed)
        {
            if (disposing)
            {
                foreach (var device in DevicesWithMissingInfo)
                {
                    device.PropertyChanged -= OnDevicePropertyChanged;
                }

                DevicesWithMissingInfo.Clear();
                RemovedDevicesWithMissingInfo.Clear();
                _initiallyMissingDeviceIds.Clear();
                _unsavedPropertyValues.Clear();

                _deviceRemovalHandler = null;
                _undoRemovalHandler = null;
            }

            _disposed = true;
        }
    }

    private void OnDevicePropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == PropertyToWatch)
        {
            var device = sender as LockViewModel;
            if (device != null)
            {
                TrackPropertyChange(device, e.PropertyName);
            }
        }
    }

    private void TrackPropertyChange(LockViewModel device, string propertyName)
    {
        // Per-device map from property name to its last non-empty value.
        if (!_unsavedPropertyValues.ContainsKey(device.Id))
        {
            _unsavedPropertyValues[device.Id] = new Dictionary<string, object>();
        }

        var properties = _unsavedPropertyValues[device.Id];
        var propertyInfo = device.GetType().GetProperty(propertyName);
        if (propertyInfo != null)
        {
            var newValue = propertyInfo.GetValue(device);
            // Clearing the field drops the stored value; once a device has none left its Id is
            // removed, so it no longer keeps the device listed on its own.
            if (newValue == null || string.IsNullOrEmpty(newValue.ToString()))
            {
                properties.Remove(propertyName);
            }
            else
            {
                properties[propertyName] = newValue;
            }

            if (properties.Count == 0)
            {
                _unsavedPropertyValues.Remove(device.Id);
            }
        }
    }

    private void RestoreUnsavedProperties(LockViewModel device, Dictionary<string, object> propertyValues)
    {
        // Detached while writing so SetValue notifications are not recorded as new edits; the
        // finally block reattaches even if a setter throws.
        device.PropertyChanged -= OnDevicePropertyChanged;
        try
        {
            // Reapply the unsaved property values where the device has no value
            foreach (var (propertyName, value) in propertyValues)
            {
                var property = device.GetType().GetProperty(propertyName);
                if (property != null && property.CanWrite)
                {
                    var currentValue = property.GetValue(device);
                    if (currentValue == null || string.IsNullOrEmpty(currentValue.ToString()))
                    {
                        property.SetValue(device, value);
                    }
                }
            }
        }
        finally
        {
            device.PropertyChanged += OnDevicePropertyChanged;
        }
    }

    [RelayCommand]
    private void RemoveDevice(LockViewModel device)
    {
        // The handler runs before the device joins the removed list, and the rebuild then reflects
        // whatever the handler changed in SelectedDevices.
        if (DeviceRemovalHandler != null)
        {
            DeviceRemovalHandler(device);
        }

        RemovedDevicesWithMissingInfo.Add(device);
        UpdateDevicesRequiringAdditionalInfo();
    }

    [RelayCommand]
    private void UndoRemoval()
    {
        if (UndoRemovalHandler != null)
        {
            UndoRemovalHandler();
        }

        // Undo covers every removal at once; the list is cleared rather than popped.
        RemovedDevicesWithMissingInfo.Clear();
        UpdateDevicesRequiringAdditionalInfo();
    }

    /// <summary>
    /// Generated hook that runs only when SelectedDevices is assigned a new collection, not when
    /// items are added to the existing one.
    /// </summary>
    partial void OnSelectedDevicesChanged(ObservableCollection<LockViewModel> value)
    {
        UpdateDevicesRequiringAdditionalInfo();
    }
}
