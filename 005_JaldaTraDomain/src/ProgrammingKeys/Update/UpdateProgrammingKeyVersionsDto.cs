namespace JaldaTra.Domain.ProgrammingKeys.Update
{
    /// <summary>
    /// Update programming key versions.
    /// </summary>
    public class UpdateProgrammingKeyVersionsDto
    {
        /// <summary>
        /// Hardware version of the programming key.
        /// </summary>
        public string HardwareVersion { get; set; }

        /// <summary>
        /// Software version of the programming key.
        /// </summary>
        public string SoftwareVersion { get; set; }
    }
}
