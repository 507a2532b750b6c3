/// <summary>
/// Exposes the owner's Guid as one read-only property.
/// </summary>
public interface IOwnerIdentity
{
    Guid OwnerId { get; }
}
