/*
 * Carries only a blocklist entry's Guid, which defaults to Guid.Empty.
 */
namespace JaldaTra.Domain.Locks.Get;
public class LockBlocklistDto
{
    private Guid _id;
    public Guid Id
    {
        get { return _id; }
        set { _id = value; }
    }
}
