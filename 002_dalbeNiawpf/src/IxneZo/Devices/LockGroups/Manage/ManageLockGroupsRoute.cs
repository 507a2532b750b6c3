using CommunityToolkit.Mvvm.ComponentModel;
using sydeto.manager.Domain.Common.Dtos;
using RentezaClassLibrary.Common.Route;
using NodaTime;


namespace dalbeNia.wpf.IxneZo.Devices.LockGroups.Manage
{
    public partial class ManageLockGroupsRoute : ObservableValidator
    {
    }
}
