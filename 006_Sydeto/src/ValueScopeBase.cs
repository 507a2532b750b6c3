/// <summary>
/// Error scope carrying a value of T, reset to default on release.
/// </summary>
public abstract class ValueScopeBase<T> : ErrorScopeBase
{
	public T Value;

	public ValueScopeBase()
	{
	}

	public ValueScopeBase(T value)
	{
		Value = value;
	}

	protected override void Release(bool disposing)
	{
		base.Release(disposing);
		Value = default(T);
	}
}
