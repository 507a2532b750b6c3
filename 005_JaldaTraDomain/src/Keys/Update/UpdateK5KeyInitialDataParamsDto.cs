/*
 * K5 key initial data parameters: only a label and a serial number, without the version strings of
 * UpdateInitialDataParamsDto.
 */
namespace JaldaTra.Domain.Keys.Update
{
    public class UpdateK5KeyInitialDataParamsDto
    {
        private string _label;
        private string _serialNumber;

        public string Label { get => _label; set => _label = value; }
        public string SerialNumber { get => _serialNumber; set => _serialNumber = value; }
    }
}
