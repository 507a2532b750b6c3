/*
 * K5 key request parameters that send a commissioning packet and a hard packet together as
 * strings.
 */
namespace JaldaTra.Domain.Keys.Update
{
    public class UpdateK5KeyHardPacketParamsDto
    {
        private string _commissioningPacket;
        private string _hardPacket;

        public string CommissioningPacket { get => _commissioningPacket; set => _commissioningPacket = value; }
        public string HardPacket { get => _hardPacket; set => _hardPacket = value; }
    }
}
