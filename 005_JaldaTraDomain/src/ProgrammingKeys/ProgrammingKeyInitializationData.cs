/*
 * Wraps an integer packet value, which can only be built through Create, and also shows it as
 * hexadecimal text.
 */
namespace JaldaTra.Domain.ProgrammingKeys
{
    public class ProgrammingKeyInitializationData
    {
        public int PacketValue { get; set; }
        /// <summary>
        /// "X6" gives uppercase hex padded to at least six digits, so 255 becomes "0000FF"; values
        /// above 0xFFFFFF give more digits.
        /// </summary>
        public string PacketValueHex => PacketValue.ToString("X6");

        private ProgrammingKeyInitializationData()
        {
        }

        public static ProgrammingKeyInitializationData Create(int packetValue) => new()
        {
            PacketValue = packetValue
        };
    }
}
