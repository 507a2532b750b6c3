/*
 * Holds one row of data for a grid of online devices. Display attributes give each column's order
 * (0 to 7) and a header name looked up in a resource class. Status is a nested object with status
 * text, online and draft flags, and a fixed offline text from resources.
 */
using dalbeNia.wpf.IxneZo.Common.Tags;
using dalbeNia.wpf.IxneZo.OnlineDevices.NetworkModuleProperties;
using JaldaTra.Shared;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;



namespace dalbeNia.wpf.IxneZo.Devices
{
    public class OnlineDeviceGridItem 
    {
        /// <summary>
        /// Starts as an empty list, so Tags returns a list and not null until the setter replaces
        /// it, and the setter accepts null.
        /// </summary>
        private List<Tag> tags = new List<Tag>();

        public Guid Id { get; set; }

        [Display(Order = 0, 
            Name = "Type",
            ResourceType = typeof(SharedStrings))]
        public string Type { get; set; } 

        [Display(Order = 1, 
            Name = "ProductCode",
            ResourceType = typeof(SharedStrings))]
        public string ProductCode { get; set; } 

        [Display(Order = 2,
            Name = "Name",
            ResourceType = typeof(SharedStrings))]
        public string Name { get; set; } 
        

        [Display(Order = 3, 
            Name = "Premises",
            ResourceType = typeof(SharedStrings))]
        public string Premise { get; set; } 
        
        [Display(Order = 4, 
            Name = "SerialNumber",
            ResourceType = typeof(SharedStrings))]
        public string SerialNumber { get; set; }

        [Display(Order = 5, 
            Name = "Status",
            ResourceType = typeof(SharedStrings))]
        public OnlineDeviceGridItemStatus Status { get; set; }

        /// <summary>
        /// The header key comes from DevicesStrings, not SharedStrings; null leaves the block state
        /// unset, separate from true or false.
        /// </summary>
        [Display(Order = 6,
            Name = "KeyBlockStatus",
            ResourceType = typeof(DevicesStrings))]
        public bool? Blocklist { get; set; }
        
        /// <summary>
        /// nameof ties the header key to the Tags member of SharedStrings.
        /// </summary>
        [Display(Order = 7, 
            Name = nameof(SharedStrings.Tags),
            ResourceType = typeof(SharedStrings))]
        public List<Tag> Tags { get => tags; set => tags = value; }

        
    }

    public class OnlineDeviceGridItemStatus 
    {
        public string Status
        {
            get;
            set;
        }

        public bool? IsOnline
        {
            get;
            set;
        }

        /// <summary>
        /// Has no setter and reads the resource string on each get, so every instance returns the
        /// same localized text.
        /// </summary>
        public string OfflineStatusText => NetworkModulesStrings.NetworkModuleProperties_StatusOffline;

        public bool? IsDraftState { get; set; }
    }
}
