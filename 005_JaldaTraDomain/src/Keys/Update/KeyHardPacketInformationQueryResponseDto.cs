/*
 * Holds four numeric results of a key hard packet information query as settable properties, with
 * no validation.
 */
namespace JaldaTra.Domain.Keys.Update
{
    public class KeyHardPacketInformationQueryResponseDto
    {
        private int _keyNumber;
		private long _serialNumber;
        private int _dataVersion;
        private int _blocklistNumber;


        public int KeyNumber { get => _keyNumber; set => _keyNumber = value; }
        /// <summary>
        /// Stored as a long, unlike its int siblings, so it can hold values past 2,147,483,647.
        /// </summary>
        public long SerialNumber { get => _serialNumber; set => _serialNumber = value; }
        public int DataVersion { get => _dataVersion; set => _dataVersion = value; }
        public int BlocklistNumber { get => _blocklistNumber; set => _blocklistNumber = value; }
    }
}
