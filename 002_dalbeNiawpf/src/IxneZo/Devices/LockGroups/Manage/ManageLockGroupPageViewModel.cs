/*
 * Holds lock group form fields whose Required attributes reject null and empty values.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.Converters;
using dalbeNia.wpf.IxneZo.Common;
using Microsoft.VisualBasic;
using System.ComponentModel.DataAnnotations;

namespace dalbeNia.wpf.IxneZo.Devices.LockGroups.Manage
{
    public partial class ManageLockGroupPageViewModel
    {
        /// <summary>
        /// A 24-character description fails StringLength with the message below, while 23
        /// characters pass.
        /// </summary>
        [Required]
        [StringLength(23, ErrorMessage = "Maximum characters in text field is 23 characters")]
        [ObservableProperty] public partial string LockGroupDescription { get; set; }

        [Required]
        [ObservableProperty] public partial string Name { get; set; }
    }
}
