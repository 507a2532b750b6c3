/// <summary>
/// Same Id and Name as IDataEntity, but a distinct type, so neither converts.
/// </summary>
public interface IIdentifiedItem
{
    Guid Id { get; }
    string Name { get; }
}
