/*
 * Sends a flash data packet through FobController with command "2F". The payload is a 32-character
 * or empty id, then the packet type, then the data. Success or failure is reported only through
 * the log callback, never thrown or returned.
 */
using System;

namespace Sydeto.P10if
{
    public class FlashDataSender
    {
        [NonSerialized]
        internal string savedData;

        public static void SendFlashData(FobController controller, string data, string packetType, int firmwareVersion, Action<string> log, bool useFixedId = false)
        {
            string id;
            ValueErrorScope<string> result;
            // packetType must parse as an int; otherwise int.Parse throws before the empty-data
            // check runs.
            int type = int.Parse(packetType);
            // The id is all F's when forced or for types 2 and 4, empty below firmware 10022, and
            // otherwise a fresh GUID as 32 hex characters.
            if (useFixedId)
            {
                id = "FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF";
            }
            else if (firmwareVersion < 10022)
            {
                id = string.Empty;
            }
            else if (type == 2 || type == 4)
            {
                id = "FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF";
            }
            else
            {
                Guid guid = Guid.NewGuid();
                id = guid.ToString().Replace("-", "");
            }
            if (string.IsNullOrEmpty(data))
            {
                log.Invoke("ei lähetettävää dataa");
                return;
            }
            log.Invoke("Lähetän flash dataa. packetType: " + packetType);
            // With old firmware and type "3", the body is just "3" followed by data.
            result = controller.BuildFramedRequest("2F", id + packetType + data, 25, false);
            if (!result.HasError())
            {
                log.Invoke("Flash datan lähetys onnistui");
                return;
            }
            // The error code is logged as four uppercase hex digits.
            log.Invoke("flash datan lähetys päättyi virheeseen, koodi: " + result.Error.Code.ToString("X4") + ", " + result.Error.Message + ", " + result.Error.Source);
        }
    }
}
