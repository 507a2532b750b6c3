/// <summary>
/// Concrete error scope that also carries a value of type T.
/// </summary>
public class ValueErrorScope<T> : ValueScopeBase<T>
{
	public ValueErrorScope()
	{
	}

	public ValueErrorScope(T value)
		: base(value)
	{
	}
}
