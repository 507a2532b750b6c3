/*
 * Carries one programming key's identifier, integer serial number, and hardware and software
 * version strings as plain settable properties, with no validation.
 */
using System;

namespace JaldaTra.Domain.Users.Get
{
    public class GetMyProgrammingKeysDto
    {
        public System.Guid Id
        {
            get;
            set;
        }

        public int SerialNumber
        {
            get;
            set;
        }

        public string HardwareVersion
        {
            get;
            set;
        }

        public string SoftwareVersion
        {
            get;
            set;
        }
    }
}
