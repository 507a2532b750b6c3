using CommunityToolkit.Mvvm.ComponentModel;
using sydeto.manager.Application;
using sydeto.manager.Domain.Common;
using sydeto.manager.Domain.Common.Dtos;
using sydeto.manager.Domain.Lockusers.Api;
using sydeto.manager.shared.Dtos;
using dalbeNia.wpf.Converters;
using dalbeNia.wpf.IxneZo.Common;
using Message.Application.LockGroups;
using RentezaClassLibrary.Common;
using Message.Application.LockGroups.Manage;
using NodaTime;
using static sydeto.manager.Domain.Common.WriteSydeto;
using dalbeNia.wpf.IxneZo.Lockusers;
using Microsoft.VisualBasic;
using sydeto.manager.shared;
using dalbeNia.wpf.IxneZo.Common.Dialogs.MyViewModels;
using Message.Service.ApplicationEvents;

namespace dalbeNia.wpf.IxneZo.Devices.LockGroups.Manage
{
    public partial class ManageLockGroupsPageViewModel : ObservableValidator
    {
    }
}
