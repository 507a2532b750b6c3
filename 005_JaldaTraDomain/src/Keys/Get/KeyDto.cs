/*
 * Holds a fixed snapshot of one key: its identity, type, label, owner, programming and blocking
 * state, software and hardware versions, blocklist, serial number, access point count and clearing
 * data. Every value comes in through the single constructor and is read back through get-only
 * properties, so the object cannot change once it is built.
 */
using JaldaTra.Shared.Keys;
using JaldaTra.Shared.Locks;
using System;

namespace JaldaTra.Domain.Keys.Get
{
    public class KeyDto
    {
        /// <summary>
        /// Each argument is stored in the property of the same meaning, with no checks. The Guid
        /// arguments may be Guid.Empty but never null; locationId is the only nullable one.
        /// </summary>
        public KeyDto(Guid keyId, KeyType keyType, string label, Guid userId, KeyProgrammingState programmingState, string swVersion, string hwVersion, Guid blocklistId, string serialNumber, int accessPointCount, bool isActive, BlockingState blockingState, DeviceType deviceType, string activationCode, Guid lockCustomerId, Guid? locationId, bool canBeCleared)
        {
            KeyId = keyId;
            KeyType = keyType;
            Label = label;
            UserId = userId;
            ProgrammingState = programmingState;
            SwVersion = swVersion;
            HwVersion = hwVersion;
            BlocklistId = blocklistId;
            SerialNumber = serialNumber;
            AccessPointCount = accessPointCount;
            IsActive = isActive;
            BlockingState = blockingState;
            DeviceType = deviceType;
            ActivationCode = activationCode;
            LockCustomerId = lockCustomerId;
            LocationId = locationId;
            CanBeCleared = canBeCleared;
        }

        public Guid KeyId { get; }
        public KeyType KeyType { get; }
        public string Label { get; }
        public Guid UserId { get; }
        public KeyProgrammingState ProgrammingState { get; }
        public string SwVersion { get; }
        public string HwVersion { get; }
        public Guid BlocklistId { get; }
        public string SerialNumber { get; }
        /// <summary>
        /// Stored exactly as passed, with no range check.
        /// </summary>
        public int AccessPointCount { get; }
        /// <summary>
        /// Kept apart from BlockingState; nothing here ties the two values together.
        /// </summary>
        public bool IsActive { get; }
        public BlockingState BlockingState { get; }

        // The key's clearing-form data (read by the clear-key dialog), as the backend's key answer gives it.
        public DeviceType DeviceType { get; }
        public string ActivationCode { get; }
        public Guid LockCustomerId { get; }
        /// <summary>
        /// Null when the key has no location.
        /// </summary>
        public Guid? LocationId { get; }
        public bool CanBeCleared { get; }
    }
}
