/*
 * View model for editing one S50 device. Initialize copies a DeviceInformation into its
 * properties, and takes only the placement code when no S50 details exist. After initialization,
 * most property changes raise a page-status-updated event. Placement code edits also set a
 * required-field hint and send a description update request through a dedicated debouncer.
 * Equality covers the base fields plus the S50-specific ones, and disposal releases that debouncer
 * before calling the base.
 */
using System.ComponentModel;
using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.ValidationAttributes;
using JaldaTra.Application.Locks.Mappers;
using JaldaTra.Shared.Locks;

namespace dalbeNia.wpf.IxneZo.Devices.Manage;

public partial class S50PageViewModel : DevicePageViewModel, IEquatable<S50PageViewModel>
{
    /// <summary>
    /// Created in the constructor from the same factory passed to the base, owned here and disposed
    /// in Dispose(bool).
    /// </summary>
    private readonly IDebouncer _placementCodeDebouncer;
    private bool _disposed;

    [ObservableProperty]
    private string? _placementCodeHelperText;

    [ObservableProperty]
    [RegexBasedInputValidation(RegexValidationType.Default)]
    private string _placementCode = string.Empty;

    [ObservableProperty]
    [RegexBasedInputValidation(RegexValidationType.Default)]
    private string _cylinderExtension = string.Empty;

    [ObservableProperty]
    private bool _isOnlineAuthenticationRequired;

    public S50PageViewModel(IDebouncerFactory debouncerFactory) : base(debouncerFactory)
    {
        _placementCodeDebouncer = debouncerFactory.Create();
    }

    public override sealed DeviceType Type { get; init; }

    public override void Initialize(DeviceInformation deviceInformation, bool isNew)
    {
        // Without S50 details, only the placement code is set. Every other property keeps its
        // prior or default value because of the early return.
        if (deviceInformation.S50DeviceInformation == null)
        {
            PlacementCode = deviceInformation.PlacementCode ?? string.Empty;
            return;
        }

        PlannedStateNeeded = false;
        CylinderExtension = deviceInformation.S50DeviceInformation.Secondary;

        // && binds tighter than ||, so the type is changeable either for a new device or for a
        // draft that has no product code.
        CanChangeType = isNew || deviceInformation.DisplayDeviceState == DisplayDeviceState.Draft &&
            string.IsNullOrEmpty(deviceInformation.ProductCode);
        CanChangeProductCode = deviceInformation != null && !deviceInformation.InUse &&
            deviceInformation.DisplayDeviceState == DisplayDeviceState.Draft;
        SetTimeZoneAsSelected(deviceInformation.TimeZone);

        CollectsAuditTrails = deviceInformation.IsCollectAuditTrailsSelected;
        // Both flags take the same source value.
        SaveAuditTrailsAutomatically = deviceInformation.IsCollectAuditTrailsSelected;

        Name = deviceInformation.Name;

        PlacementCode = deviceInformation.S50DeviceInformation.Primary;
        // SingleOrDefault gives null when no premise matches and throws if several share the id.
        SelectedPremise = Premises.SingleOrDefault(x => x.Id == deviceInformation.PremiseId);
        SelectedBlocklistGroup =
            AllBlocklistsGroups.FirstOrDefault(group => group.Id.Equals(deviceInformation.BlocklistGroupId));

        // do this before setting SelectedBlockListName, which has #with-fallback-logic built in (default BLG if no selection)
        IsBlockListGroupSelectionVisible =
            AllBlocklistsGroups.Count > 0 &&
            deviceInformation.DisplayDeviceState == DisplayDeviceState.Draft;

        // Falls back to an empty name when no group matches the device's id.
        SelectedBlockListGroupName =
            AllBlocklistsGroups.FirstOrDefault(bl => bl.Id == deviceInformation.BlocklistGroupId)?.Name ?? string.Empty;
        IsOnlineAuthenticationRequired = deviceInformation.IsRemoteOpenEnabled;
    }

    public override bool Equals(DevicePageViewModel? other)
    {
        return Equals(other as S50PageViewModel);
    }

    public bool Equals(S50PageViewModel? other)
    {
        if (other is null)
        {
            return false;
        }

        // A false result from the base comparison ends the check before the reference shortcut is
        // reached.
        if (!base.Equals(other))
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        return Type == other.Type
               && PlacementCode == other.PlacementCode
               && PlacementCodeHelperText == other.PlacementCodeHelperText
               && CylinderExtension == other.CylinderExtension
               && IsOnlineAuthenticationRequired == other.IsOnlineAuthenticationRequired;
    }

    protected override void OnPropertyChanged(PropertyChangedEventArgs e)
    {
        base.OnPropertyChanged(e);

        // Changes made while Initialize runs or while busy do not mark the page as updated.
        if (Initializing || IsBusy)
        {
            return;
        }

        // These properties reflect display or validation state rather than user edits, so they are
        // ignored.
        if (e.PropertyName is "ShowLockAdditionalFields" or "LockAdditionalFieldsButtonText" or nameof(IsBusy) or nameof(HasErrors))
        {
            return;
        }

        InvokeSetPageStatusUpdatedEvent(false, "");
    }

    protected override void Dispose(bool disposing)
    {
        // The flag keeps the debouncer from being disposed twice, while base.Dispose still runs on
        // every call.
        if (!_disposed)
        {
            if (disposing)
            {
                _placementCodeDebouncer.Dispose();
            }

            _disposed = true;
        }

        base.Dispose(disposing);
    }

    partial void OnPlacementCodeChanged(string value)
    {
        // An empty or null value sets the Required text, while a value such as "A1" clears it.
        PlacementCodeHelperText = string.IsNullOrEmpty(value) ? CommonStrings.Required : string.Empty;
        // The request goes through the debouncer instead of being raised on every keystroke.
        _placementCodeDebouncer.Debounce(InvokeUpdatePageDescriptionRequestedEvent);
    }
}
