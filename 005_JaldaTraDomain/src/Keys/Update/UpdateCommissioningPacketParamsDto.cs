/*
 * Request parameters carrying a commissioning packet as a string, which is not validated and may
 * be null.
 */
namespace JaldaTra.Domain.Keys.Update
{
    public class UpdateCommissioningPacketParamsDto
    {
        private string _commissioningPacket;

        public string CommissioningPacket { get => _commissioningPacket; set => _commissioningPacket = value; }
    }
}
