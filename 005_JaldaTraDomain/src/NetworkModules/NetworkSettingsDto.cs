/*
 * Holds one network configuration: gateway, mask, static address, service URL and the DHCP and
 * wireless flags. It is immutable: every field is readonly and set only by the constructor, and
 * the properties expose getters only.
 */
namespace JaldaTra.Domain.NetworkModules
{
    public class NetworkSettingsDto
    {
        private readonly string _defaultGateway;
        private readonly string _networkMask;
        private readonly string _onlineSoapServiceUrl;
        private readonly string _staticIpAddress;
        private readonly bool _useDhcp;
        private readonly bool _useWirelessNetwork;

        /// <summary>
        /// Arguments are stored as passed, with no validation or parsing of the address, mask or
        /// URL strings.
        /// </summary>
        public NetworkSettingsDto(
            string defaultGateway,
            string networkMask,
            string onlineSoapServiceUrl,
            string staticIpAddress,
            bool useDhcp,
            bool useWirelessNetwork)
        {
            _defaultGateway = defaultGateway;
            _networkMask = networkMask;
            _onlineSoapServiceUrl = onlineSoapServiceUrl;
            _staticIpAddress = staticIpAddress;
            // The DHCP flag and the static address are stored independently, and nothing in this
            // type relates one to the other.
            _useDhcp = useDhcp;
            _useWirelessNetwork = useWirelessNetwork;
        }

        public string DefaultGateway
        {
            get { return _defaultGateway; }
        }

        public string NetworkMask
        {
            get { return _networkMask; }
        }

        public string OnlineSoapServiceUrl
        {
            get { return _onlineSoapServiceUrl; }
        }

        public string StaticIpAddress
        {
            get { return _staticIpAddress; }
        }

        public bool UseDhcp
        {
            get { return _useDhcp; }
        }

        public bool UseWirelessNetwork
        {
            get { return _useWirelessNetwork; }
        }
    }
}
