/*
 * Decides whether a text is an acceptable device serial number. It must be non-empty, have no
 * leading zero, be 8 or 9 characters long and parse as an int.
 */
using System.Globalization;

namespace JaldaTra.Domain.Common {
    /// <summary>
    /// Contains validation functions for device serial number
    /// </summary>
    public static class DeviceSerialNumberValidations
    {

        /// <summary>
        /// Validates a device serial number
        /// </summary>
        public static bool IsValidSerialNumber(string serialNumber)
        {
            if (string.IsNullOrEmpty(serialNumber))
            {
                return false;
            }

            if (serialNumber.StartsWith("0"))
            {
                return false;
            }

            // With at most 9 digits the value stays below int.MaxValue (2147483647), so the parse
            // below cannot overflow on a digit-only string.
            if (serialNumber.Length < 8 || serialNumber.Length > 9)
            {
                return false;
            }

            // NumberStyles.Any with the invariant culture also admits signs, whitespace and
            // separators, so this step rejects only text that is not a number.
            var parseable = int.TryParse(serialNumber, NumberStyles.Any, CultureInfo.InvariantCulture, out int numericSerialCode); 

            if (!parseable) 
            {
                return false;
            }

            return true;
        }

    }

}
