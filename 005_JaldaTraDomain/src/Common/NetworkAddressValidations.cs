/*
 * Checks strings for dotted-decimal IPv4 addresses and for contiguous subnet masks.
 * IsValidSubnetMask first requires IsValidIPv4Address, then takes the four bytes from IPAddress
 * and tests that the set bits form one leading run.
 */
using System.Net;
using System.Net.NetworkInformation;

namespace JaldaTra.Domain.Common {

    public static class NetworkAddressValidations {

        public static bool IsValidIPv4Address(string value) 
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return false;
            }

            var addressParts = value.Split('.');

            if (addressParts.Length != 4)
            {
                return false;
            }

            string[] parts = addressParts;
            for (int i = 0; i < parts.Length; i++)
            {
                string subPart = parts[i];
                
                // Leading zeros such as "01" are rejected, while a lone "0" is allowed.
                if (subPart.Length > 1 && subPart[0] == '0')
                {
                    return false;
                }

                // byte.TryParse limits each part to 0–255, so "256" fails here.
                if (!byte.TryParse(subPart, out byte number))
                {
                    return false;
                }
            }

            return true;
        }

        public static bool IsValidSubnetMask(string value)
        {
            if (!IsValidIPv4Address(value))
            {
                return false;
            }

            if (!IPAddress.TryParse(value, out IPAddress? valueAsAddress))
            {
                return false;
            }

            if (valueAsAddress.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
            {
                return false;
            }

            byte[] bytes = valueAsAddress.GetAddressBytes();
            uint mask = ~(uint)((bytes[0] << 24) | (bytes[1] << 16) | (bytes[2] << 8) | bytes[3]);

            if (mask == 0) 
            {
                return true;
            }

            return ((mask & (mask + 1)) == 0);
        }

    }

}
