/*
 * Holds a node location supplied at construction and exposes it read-only.
 */
namespace JaldaTra.Domain.Premises.Common;

public class ManagerProperties(NodeLocation nodeLocation)
{
    private readonly NodeLocation _nodeLocation = nodeLocation;

    public NodeLocation NodeLocation => _nodeLocation;
}
