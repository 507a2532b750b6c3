/*
 * Records a module task's scheduled time, its reboot timestamp and its task type.
 */
using System;
using JaldaTra.Shared.NetworkModules;

public class ModuleSchedule
{
    public ModuleSchedule(DateTime timestamp, RebootTimestamp result, NetworkModuleTaskType type)
    {
        // Stored as local time; an input of unspecified kind is treated as UTC.
        ScheduledTime = timestamp.ToLocalTime();
        Info = result;
        Kind = type;
    }

    public DateTime ScheduledTime { get; set; }

    public RebootTimestamp Info { get; set; }

    public NetworkModuleTaskType Kind { get; set; }
}
