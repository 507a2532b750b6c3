/*
 * Holds a shorter device summary whose string properties start as empty strings rather than null,
 * while Premise may stay null.
 */
using System;
using JaldaTra.Shared.Locks;

namespace JaldaTra.Domain.Locks.Get
{
    public class DeviceHeaderDto
    {
        public Guid Id { get; set; }
        public string Name { get; set; } = string.Empty;
        public string PlacementCode { get; set; } = string.Empty;
        public DeviceType Type { get; set; }
        public PremiseDto? Premise { get; set; }
        public string ProductCode { get; set; } = string.Empty;
        public string SerialNumber { get; set; } = string.Empty;
    }
}
