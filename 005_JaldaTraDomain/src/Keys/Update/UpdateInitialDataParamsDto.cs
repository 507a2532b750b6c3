/*
 * Initial key data parameters, all strings: label, serial number, software version and hardware
 * version.
 */
namespace JaldaTra.Domain.Keys.Update
{
    public class UpdateInitialDataParamsDto
    {
        private string _label;
        private string _serialNumber;
        private string _swVersion;
        private string _hwVersion;

        public string Label { get => _label; set => _label = value; }
        /// <summary>
        /// The serial number is a string here, unlike the long in the hard packet query response.
        /// </summary>
        public string SerialNumber { get => _serialNumber; set => _serialNumber = value; }
        public string SwVersion { get => _swVersion; set => _swVersion = value; }
        public string HwVersion { get => _hwVersion; set => _hwVersion = value; }
    }
}
