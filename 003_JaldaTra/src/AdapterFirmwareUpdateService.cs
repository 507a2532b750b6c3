/*
 * Declares an empty-constructor class whose single internal string field is marked non-serialized.
 */
using System;

namespace JaldaTra
{
    public class AdapterFirmwareUpdateService
    {
        [NonSerializedAttribute()]
        internal string data;

        public AdapterFirmwareUpdateService()
        {
        }
    }
}
