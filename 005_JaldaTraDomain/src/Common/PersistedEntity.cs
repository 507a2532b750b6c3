namespace JaldaTra.Domain.Common
{
    /// <summary>
    /// Base type that carries the identifiers shared by persisted objects.
    /// </summary>
    public class PersistedEntity
    {
        /// <summary>
        /// Unique identifier of the object.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Foreign key for persisting complex hierarchical objects.
        /// </summary>
        public Guid KeyId { get; set; }
    }
}
