/*
 * Holds a read-only snapshot of one online module: identity, audit stamps, hardware and software
 * versions, programmed blocklist and DST versions, its premise and a list of version entries.
 * Values arrive through the single constructor and are exposed through getter-only properties, so
 * none of the properties can be reassigned after construction.
 */
using System;
using System.Collections.Generic;

namespace JaldaTra.Domain.Locks.Get
{
    /// <summary>
    /// SYDETO online module DTO.
    /// </summary>
    public class OnlineModuleDto
    {
        /// <summary>
        /// Stores each argument directly, with no null checks, defaults or validation, so a null
        /// name, premise or list passes straight through to the matching property.
        /// </summary>
        public OnlineModuleDto(
            List<string> allowed,
            Guid? blocklistId,
            DateTime createdAt,
            Guid createdBy,
            string cylinder,
            string cylinderExtension,
            int hardwareVersion,
            Guid id,
            bool inUse,
            DateTime modifiedAt,
            Guid modifiedBy,
            string name,
            Guid networkModuleId,
            PremiseDto premise,
            int programmedBlocklistVersion,
            int programmedDstVersion,
            string serialNumber,
            int softwareVersion,
            string timeZoneId,
            List<OnlineModuleVersionDto> versions)
        {
            BlocklistId = blocklistId;
            CreatedAt = createdAt;
            CreatedBy = createdBy;
            Cylinder = cylinder;
            CylinderExtension = cylinderExtension;
            HardwareVersion = hardwareVersion;
            Id = id;
            InUse = inUse;
            ModifiedAt = modifiedAt;
            ModifiedBy = modifiedBy;
            Name = name;
            NetworkModuleId = networkModuleId;
            Premise = premise;
            ProgrammedBlocklistVersion = programmedBlocklistVersion;
            ProgrammedDstVersion = programmedDstVersion;
            SerialNumber = serialNumber;
            SoftwareVersion = softwareVersion;
            TimeZoneId = timeZoneId;
            Versions = versions;
        }

        /// <summary>
        /// Nullable, unlike the other identifiers, so callers must handle a module with no
        /// blocklist value.
        /// </summary>
        public Guid? BlocklistId { get; }

        public DateTime CreatedAt { get; }

        public Guid CreatedBy { get; }

        public string Cylinder { get; }

        public string CylinderExtension { get; }

        public int HardwareVersion { get; }

        public Guid Id { get; }

        public bool InUse { get; }

        public DateTime ModifiedAt { get; }

        public Guid ModifiedBy { get; }

        public string Name { get; }

        public Guid NetworkModuleId { get; }

        public PremiseDto Premise { get; }

        public int ProgrammedBlocklistVersion { get; }

        public int ProgrammedDstVersion { get; }

        public string SerialNumber { get; }

        public int SoftwareVersion { get; }

        public string TimeZoneId { get; }

        /// <summary>
        /// The getter returns the same list reference passed to the constructor, so callers can
        /// still add or remove entries even though the property itself cannot be reassigned.
        /// </summary>
        public List<OnlineModuleVersionDto> Versions { get; }
    }
}
