/*
 * Holds a premise's data as plain settable properties, with creation and modification stamps, and
 * refers to its type only by its Guid.
 */
namespace JaldaTra.Domain.Premises.Get
{
    public class PremiseDto
    {
        public System.DateTime CreatedAt { get; set; }

        public System.Guid CreatedBy { get; set; }

        public System.DateTime ModifiedAt { get; set; }

        public System.Guid ModifiedBy { get; set; }

        public System.Guid Id { get; set; }

        public bool IsPrivate { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Tags and Allowed start as empty instances, so a new object holds no null there unless a
        /// setter assigns one.
        /// </summary>
        public JaldaTra.Domain.Premises.Common.Tags Tags { get; set; } = new JaldaTra.Domain.Premises.Common.Tags();

        public string TimeZoneId { get; set; }

        public System.Guid TypeId { get; set; }

        public System.Collections.Generic.List<string> Allowed { get; set; } = new System.Collections.Generic.List<string>();
    }
}
