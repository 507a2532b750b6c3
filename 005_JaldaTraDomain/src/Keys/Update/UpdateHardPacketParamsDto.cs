/*
 * Request parameters carrying a hard packet as an unchecked string.
 */
namespace JaldaTra.Domain.Keys.Update
{
    public class UpdateHardPacketParamsDto
    {
        private string _hardPacket;

        public string HardPacket { get => _hardPacket; set => _hardPacket = value; }
    }
}
