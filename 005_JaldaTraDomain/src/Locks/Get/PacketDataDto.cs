/*
 * Carries one packet's data as a plain holder. The constructor copies ten values, including a
 * nested PacketContentDto, into public settable properties and checks none of them.
 */
using JaldaTra.Domain.Locks.Create;
using JaldaTra.Domain.Locks.Update;
using System;

namespace JaldaTra.Domain.Locks.Get
{
    public class PacketDataDto
    {
        public PacketDataDto(int blocklistValue, bool isHardPacketRequired, string versionId, string versionTimeStamp, PacketContentDto packetContent, int relayPacketVersion, string serialNumber, int version, int workId, JaldaTra.Shared.Locks.WorkType workType)
        {
            // The lowercase-l parameter blocklistValue maps to BlockListValue. Arguments are
            // stored as given, so a null string or a null PacketContent passes through.
            BlockListValue = blocklistValue;
            IsHardPacketRequired = isHardPacketRequired;
            VersionId = versionId;
            VersionTimeStamp = versionTimeStamp;
            PacketContent = packetContent;
            RelayPacketVersion = relayPacketVersion;
            SerialNumber = serialNumber;
            Version = version;
            WorkId = workId;
            WorkType = workType;
        }
        /// <summary>
        /// Every property keeps a public setter, so callers can overwrite any value the constructor
        /// set.
        /// </summary>
        public int BlockListValue { get; set; }
        public bool IsHardPacketRequired { get; set; }
        public string VersionId { get; set; }
        public string VersionTimeStamp { get; set; }
        public PacketContentDto PacketContent { get; set; }
        public int RelayPacketVersion { get; set; }
        public string SerialNumber { get; set; }
        public int Version { get; set; }
        public int WorkId { get; set; }
        public JaldaTra.Shared.Locks.WorkType WorkType { get; set; }

    }
}
