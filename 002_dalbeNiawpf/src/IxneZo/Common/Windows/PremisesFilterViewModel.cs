using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using sydeto.manager.Domain.Api;
using sydeto.manager.Domain.Common;
using sydeto.manager.Domain.Common.Dtos;
using sydeto.manager.Domain.Devices.Api;
using sydeto.manager.Domain.Lockusers.Api;
using dalbeNia.wpf.IxneZo.Common.Dialogs.MyViewModels;
using Microsoft.VisualBasic;
using RentezaClassLibrary.Common;
using System.ComponentModel.DataAnnotations;

namespace dalbeNia.wpf.IxneZo.Common.Windows
{
    public partial class PremisesFilterViewModel : ObservableValidator
    {
        /// <summary>
        /// Starts at 2, not the int default of 0. The field is public, but writes should go through
        /// SelectedEntry, since writing the field directly raises no change notice.
        /// </summary>
        [ObservableProperty]
        public int _selectedEntry = 2;

    }



}
