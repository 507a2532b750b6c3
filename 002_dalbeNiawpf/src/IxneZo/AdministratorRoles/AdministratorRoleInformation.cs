/*
 * Describes one administrator role as a row for a data grid. The Display attributes take localized
 * header text from the SharedStrings or AdministratorRolesStrings resources and set column order:
 * Name, Description, premises, user rights, then user amount.
 */
using JaldaTra.Shared;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

using dalbeNia.wpf.IxneZo.Common.Controls.GenericDataGridObjectTypes;

namespace dalbeNia.wpf.IxneZo.AdministratorRoles
{
    public class AdministratorRoleInformation
    {
        [Display(Name = nameof(SharedStrings.Description),
            ResourceType = typeof(SharedStrings), Order = 1)]
        public string Description { get; set; } = string.Empty;
        /// <summary>
        /// ID and PremiseIds have no Display attribute, so they get no localized header or column
        /// order.
        /// </summary>
        public Guid ID { get; set; }
        [Display(Name = nameof(SharedStrings.Name),
            ResourceType = typeof(SharedStrings), Order = 0)]
        public string Name { get; set; } = string.Empty;
        public List<Guid> PremiseIds { get; set; } = new List<Guid>();
        [Display(Name = nameof(AdministratorRolesStrings.PremisesAmount),
            ResourceType = typeof(AdministratorRolesStrings), Order = 2)]
        public IconAndText PremisesIconAndText { get; set; }
        /// <summary>
        /// Order 4 puts this column after UserRights (Order 3), even though UserRights is declared
        /// later.
        /// </summary>
        [Display(Name = nameof(AdministratorRolesStrings.UserAmount),
            ResourceType = typeof(AdministratorRolesStrings), Order = 4)]
        public string UserAmount { get; set; } = "-"; // This is placeholder for current amount of users on this given role
        [Display(Name = nameof(SharedStrings.UserRights),
            ResourceType = typeof(SharedStrings), Order = 3)]
        public int UserRights { get; set; }

    }
}
