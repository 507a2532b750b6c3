/*
 * Holds DNS settings as primary and secondary address strings plus a flag for automatic
 * resolution, all given to the constructor and changeable afterwards through public setters.
 */
namespace JaldaTra.Domain.NetworkModules
{
    public class DnsSettingsDto
    {
        private string _primaryAddress;
        private string _secondaryAddress;
        private bool _useAutomaticDnsResolution;

        public DnsSettingsDto(
            string primaryAddress,
            string secondaryAddress,
            bool useAutomaticDnsResolution)
        {
            // No value is checked or parsed, so null, empty or malformed address strings are
            // stored as given.
            PrimaryAddress = primaryAddress;
            SecondaryAddress = secondaryAddress;
            UseAutomaticDnsResolution = useAutomaticDnsResolution;
        }

        public string PrimaryAddress
        {
            get { return _primaryAddress; }
            set { _primaryAddress = value; }
        }

        public string SecondaryAddress
        {
            get { return _secondaryAddress; }
            set { _secondaryAddress = value; }
        }

        public bool UseAutomaticDnsResolution
        {
            get { return _useAutomaticDnsResolution; }
            set { _useAutomaticDnsResolution = value; }
        }
    }
}
