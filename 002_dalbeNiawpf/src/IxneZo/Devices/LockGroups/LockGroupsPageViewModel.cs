using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using sydeto.manager.Domain.Common;
using sydeto.manager.Domain.Common.Dtos;
using sydeto.manager.Domain.Devices.Api;
using sydeto.manager.shared;
using sydeto.manager.shared.Dtos;
using sydeto.manager.shared.Events;
using dalbeNia.wpf.Converters;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.Dialogs.MyViewModels;
using dalbeNia.wpf.IxneZo.Devices.Features;
using Message.Application.LockGroups;
using Microsoft.VisualBasic;
using RentezaClassLibrary.Common;
using NodaTime;
using System.Reactive.Linq;
using System.Windows;

namespace dalbeNia.wpf.IxneZo.Devices.LockGroups
{
    public partial class LockGroupsPageViewModel : ObservableValidator
    {
    }
}
