/*
 * Holds a premise's Guid and name; the name starts empty rather than null.
 */
using System;

namespace JaldaTra.Domain.Locks.Get
{
    public class PremiseDto
    {
        public Guid Id { get; set; }
        public string Name { get; set; } = string.Empty;
    }
}
