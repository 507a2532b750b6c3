using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Converters;
using dalbeNia.wpf.IxneZo.Common;
using Microsoft.VisualBasic;
using NodaTime;
using System.Windows;

namespace dalbeNia.wpf.IxneZo.Devices.LockGroups
{
    public partial class LockGroupsPageViewModel
    {
    }
}
