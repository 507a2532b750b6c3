namespace JaldaTra.Application.Locks.Mappers
{
    /// <summary>
    /// <paramref name="DisplayDeviceState"/> enum class.
    /// </summary>
    public enum DisplayDeviceState : uint
    {
        /// <summary>
        /// DeviceInformation::None.
        /// </summary>
        None,

        /// <summary>
        /// DeviceInformation::InUser.
        /// </summary>
        InUser,

        /// <summary>
        /// DeviceInformation::InNuOtherMobile.
        /// </summary>
        InNuOtherMobile,

        /// <summary>
        /// DeviceInformation::InUseOtherPremise.
        /// </summary>
        InUseOtherPremise,
    }
}
