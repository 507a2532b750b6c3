/*
 * Holds a name fixed at construction and a settable description that defaults to empty.
 */
namespace JaldaTra.Domain.LockGroups;

public class AddOrUpdateLockGroupParameters(string name)
{
    public string Description { get; set; } = string.Empty;
    public string Name { get; } = name;
}
