/*
 * Contract for an entity with a read-only Guid Id and Name.
 */
namespace JaldaTra.Application.Common;

public interface IDataEntity
{
    Guid Id { get; }
    string Name { get; }
}
