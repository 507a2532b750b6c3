/*
 * Holds a premise with its type nested as an object and its links as a list, but with no creation
 * or modification stamps.
 */
using JaldaTra.Domain.Premises.Common;
using System.Collections.Generic;

namespace JaldaTra.Domain.Premises.Get
{
    public class PremiseFullDto
    {
        public System.Guid Id { get; set; }

        public bool IsPrivate { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Starts empty, as do Tags and Allowed, so unset collections read as empty rather than
        /// null.
        /// </summary>
        public List<PremiseLinkDto> PremiseLinks { get; set; } = new List<PremiseLinkDto>();

        public Tags Tags { get; set; } = new Tags();

        public string TimeZoneId { get; set; }

        public PremiseTypeDto Type { get; set; }

        public List<string> Allowed { get; set; } = new List<string>();
    }
}
