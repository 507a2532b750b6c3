/*
 * Carries a lock device's full details (cylinder, blocklist, software, status, work type and
 * premise) as a plain settable property bag with no behaviour.
 */
using System;
using JaldaTra.Shared.Locks;

namespace JaldaTra.Domain.Locks.Get
{
    public class DeviceDto
    {
        public Guid Id { get; set; }
        /// <summary>
        /// Unlike DeviceHeaderDto, these string properties have no initializer, so they stay null
        /// until set.
        /// </summary>
        public string Cylinder { get; set; }
        public string CylinderExtension { get; set; }
        public Guid? BlocklistId { get; set; }
        public int ProgrammedBlocklistVersion { get; set; }
        public string SerialNumber { get; set; }
        public int SoftwareVersion { get; set; }
        public DeviceStatus Status { get; set; }
        public string TimeZoneId { get; set; }
        public LockDeviceType Type { get; set; }
        public WorkType WorkType { get; set; }
        public PremiseDto? Premise { get; set; }
    }
}
