using CommunityToolkit.Mvvm.ComponentModel;
using NodaTime;


namespace dalbeNia.wpf.IxneZo.Devices.LockGroups.Manage
{
    public partial class ManageLockGroupsRoute
    {
    }
}
