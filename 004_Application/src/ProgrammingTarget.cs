/// <summary>
/// Immutable id, name and label of a programming target; ToString gives "label, name".
/// </summary>
public sealed class ProgrammingTarget(Guid id, string name, string label)
{
	public Guid Id => id;

	public string Name => name;

	public string Label => label;

	public override string ToString()
	{
		return Label + ", " + Name;
	}
}
