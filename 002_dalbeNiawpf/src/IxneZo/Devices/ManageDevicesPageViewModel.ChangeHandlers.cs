/*
 * Handles the change callbacks that CommunityToolkit generates for the observable properties of
 * the devices page, and maps premise snapshots to view models. State changes raise
 * ManageDevicesStateChanged, a new premise filter list gets a fresh default collection view, and
 * the read-only access point count drives the information banner. Both premise mappers count
 * devices by matching each header's GroupId against the premise Id.
 */
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Data;
using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Devices.Manage;
using dalbeNia.wpf.IxneZo.Premises.Mappers;
using JaldaTra.Presentation.NodeEditor;
using JaldaTra.Shared;
using JaldaTra.Shared.OnlineDevices;

namespace dalbeNia.wpf.IxneZo.Devices;

public partial class ManageDevicesPageViewModel : WizardListPageBase<ManageDevicePageViewModel, DeviceInformation>, IDisposable
{
    partial void OnStateChanged(ManageDevicesPageState value) => ManageDevicesStateChanged?.Invoke(this, EventArgs.Empty);
    
    /// <summary>
    /// The default view must be rebuilt because the old view belongs to the list that was replaced.
    /// </summary>
    partial void OnAllPremisesInFilterListChanged(IList<PremiseSelectionViewModel> value) =>
        SelectablePremisesInFilterCollectionView = CollectionViewSource.GetDefaultView(value);

    partial void OnReadOnlyAccessPointCountChanged(int value)
    {
        IsInformationBannerVisible = value > 0;

        // Zero and negative counts keep the current banner text. A count of 3 formats the plural
        // string with 3.
        var displayString = value switch
        {
            0 => InformationBannerText,
            1 => CommonStrings.ReadOnlyAccessPointIsNotDisplayed,
            > 1 => string.Format(CommonStrings.ReadOnlyAccessPointsAreNotDisplayed, value),
            _ => InformationBannerText
        };

        InformationBannerText = displayString;
    }

    [SkipValidation]
    [ObservableProperty] private ObservableCollection<NetworkModuleSelectionViewModel> _selectableNetworkModules = null!;
    [SuppressMessage("Critical Code Smell", "S4487:Unread \u0027private\u0027 fields should be removed", Justification = "Field is in use. False positive by scanner")]
    [ObservableProperty] private int _deviceCount;

    private PremiseSelectionViewModel PremiseToPremiseSelectionViewModel(PremiseSnapshot x) =>
        x.ToPremiseSelectionViewModel(_deviceHeaders.Count(header => header.GroupId == x.Id));
    
    private NodeViewModel PremiseToNodeViewModel(PremiseSnapshot premise)
    {
        // Scans every device header for each premise mapped.
        var deviceCount = _deviceHeaders.Count(header => header.GroupId == premise.Id);
        // For example, 1 gives "1 " plus the singular word and 4 gives "4 " plus the plural word.
        var description = deviceCount switch
        {
            0 => DevicesStrings.NoDevices,
            1 => $"{deviceCount} {CommonStrings.Device}",
            _ => $"{deviceCount} {SharedStrings.Devices}"
        };
        var nodeViewModel = premise.ToNodeViewModel();
    
        nodeViewModel.Description = description;
        
        return nodeViewModel;
    }

}
