using JaldaTra.Shared.ProgrammingKeys;
using System;
using System.Collections.Generic;

namespace JaldaTra.Domain.ProgrammingKeys.Get
{
    /// <summary>
    /// Programming key for the user.
    /// </summary>
    public class ProgrammingKeyDto
    {
        /// <summary>
        /// Hardware version of the programming key.
        /// </summary>
        public string HardwareVersion { get; set; }

        /// <summary>
        /// Programming key unique identifier.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Indicates whether the programming key is active.
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Programming key label.
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// Programming key serial number.
        /// </summary>
        public int SerialNumber { get; set; }

        /// <summary>
        /// Software version of the programming key.
        /// </summary>
        public string SoftwareVersion { get; set; }

        /// <summary>
        /// Programming key state.
        /// </summary>
        public ProgrammingKeyState State { get; set; }

        /// <summary>
        /// Users of the programming key.
        /// </summary>
        public List<ProgrammingKeyUserDto> Users { get; set; }
    }

    /// <summary>
    /// User of the programming key.
    /// </summary>
    public class ProgrammingKeyUserDto
    {
        /// <summary>
        /// User unique identifier.
        /// </summary>
        public Guid UserId { get; set; }
    }
}
