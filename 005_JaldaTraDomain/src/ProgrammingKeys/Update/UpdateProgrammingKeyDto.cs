/*
 * Request and response shapes for key updates: a new state goes in and a packet value comes back,
 * while version responses also carry the key's id and serial number.
 */
using JaldaTra.Shared.ProgrammingKeys;

namespace JaldaTra.Domain.ProgrammingKeys.Update
{
    public class UpdateProgrammingKeyStateDto
    {
        public ProgrammingKeyState NewState { get; set; }
    }

    public class UpdateProgrammingKeyStateResponseDto
    {
        public int PacketValue { get; set; }
    }

    public class UpdateMyProgrammingKeyVersionsResponseDto
    {
        /// <summary>
        /// default! only silences nullable warnings; the string stays null until it is assigned.
        /// </summary>
        public string SoftwareVersion { get; set; } = default!;
        public string HardwareVersion { get; set; } = default!;

        public Guid Id { get; set; }
        public int SerialNumber { get; set; }
    }

    public class UpdateProgrammingKeyDto
    {
        public string SoftwareVersion { get; set; } = default!;
        public string HardwareVersion { get; set; } = default!;
        public bool IsActive { get; set; }
        public string Label { get; set; } = default!;
    }
}
