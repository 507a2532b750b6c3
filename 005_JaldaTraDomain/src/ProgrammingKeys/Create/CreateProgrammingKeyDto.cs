using System;

namespace JaldaTra.Domain.ProgrammingKeys.Create
{
    /// <summary>
    /// Create programming key.
    /// </summary>
    public class CreateProgrammingKeyDto
    {
        /// <summary>
        /// Hardware version of the programming key.
        /// </summary>
        public string HardwareVersion { get; set; }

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
