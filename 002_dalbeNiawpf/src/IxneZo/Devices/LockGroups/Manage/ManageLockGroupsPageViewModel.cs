using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.Converters;
using dalbeNia.wpf.IxneZo.Common;
using NodaTime;
using Microsoft.VisualBasic;

namespace dalbeNia.wpf.IxneZo.Devices.LockGroups.Manage
{
    public partial class ManageLockGroupsPageViewModel
    {
    }
}
