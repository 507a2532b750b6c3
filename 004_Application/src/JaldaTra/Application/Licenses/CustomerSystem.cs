/*
 * Holds one customer system's license details: agreement number, name, optional expiration date,
 * timezone, and nullable status, license type and segment, all settable after construction.
 */
using System;
using JaldaTra.Shared.Licenses;

namespace JaldaTra.Application.Licenses
{
    public class CustomerSystem
    {
        public CustomerSystem(
            string AgreementNumber,
            string Name,
            DateTime? ExpirationDate,
            string Timezone,
            Status? Status,
            LicenseType? Type,
            Segment? Segment)
        {
            this.AgreementNumber = AgreementNumber;
            // Only Name is normalized: a null argument becomes an empty string, while
            // AgreementNumber and Timezone keep null as given.
            this.Name = Name ?? string.Empty;
            this.ExpirationDate = ExpirationDate;
            this.Timezone = Timezone;
            this.Status = Status;
            this.Type = Type;
            this.Segment = Segment;
        }

        public string AgreementNumber { get; set; }
        public string Name { get; set; }
        public DateTime? ExpirationDate { get; set; }
        public string Timezone { get; set; }
        public Status? Status { get; set; }
        public LicenseType? Type { get; set; }
        public Segment? Segment { get; set; }
    }
}
