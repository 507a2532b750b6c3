/*
 * Exposes ShowFromDateInfo through the generated property, which stays false until set to true.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using NodaTime;

namespace dalbeNia.wpf.IxneZo.Devices.LockGroups.Manage
{
    public partial class ManageLockGroupsSummaryPageViewModel
    {
        [ObservableProperty]
        private bool _showFromDateInfo = false;

    }
}
