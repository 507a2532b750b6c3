/*
 * Captures a controller, destination and payload at construction so the message can be sent later.
 * Send forwards them to HandleMessage; a null controller fails only when Send runs.
 */
namespace Sydeto.P10if
{
    public class PendingTransmission
    {
        internal FobController client;

        internal ColumnKind destination;

        internal string payload;

        internal string statusText = "";

        [System.NonSerialized]
        internal string savedText;

        internal void Send()
        {
            this.client.HandleMessage(this.destination, this.payload);
        }

        public PendingTransmission(FobController controller, ColumnKind destination, string payload)
        {
            this.client = controller;
            this.destination = destination;
            this.payload = payload;
        }
    }

}
