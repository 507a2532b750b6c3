/*
 * Row model for the lock groups grid, where each Display attribute sets a column's position by
 * Order and takes its header text from SharedStrings.
 */
using System.ComponentModel.DataAnnotations;
using dalbeNia.wpf.IxneZo.Common.Controls.GenericDataGridObjectTypes;
using JaldaTra.Shared;

namespace dalbeNia.wpf.IxneZo.Devices.LockGroups;

public class LockGroupsGridData
{
    [Display(Order = 0, ResourceType = typeof(SharedStrings), Name = "Name")]
    public string? Name { get; set; }

    [Display(
        Order = 1,
        ResourceType = typeof(SharedStrings),
        Name = nameof(SharedStrings.Description)
    )]
    public string? Description { get; set; }

    /// <summary>
    /// The lock count is held as IconAndText rather than a number, so the cell can show an icon
    /// beside its text.
    /// </summary>
    [Display(Order = 2, ResourceType = typeof(SharedStrings), Name = nameof(SharedStrings.Locks))]
    public IconAndText? LocksCount { get; set; }
}
