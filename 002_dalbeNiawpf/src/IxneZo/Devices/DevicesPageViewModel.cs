/*
 * Tracks the current controller for the devices page as a nullable partial property that the
 * generator implements.
 */
using System.ComponentModel.Design;
using CommunityToolkit.Mvvm.ComponentModel;



namespace dalbeNia.wpf.IxneZo.Devices
{
    public partial class DevicesPageViewModel : ObservableValidator
    {
        [ObservableProperty]
        public partial Controllers.Control? CurrentController { get; set; }


    }
}
