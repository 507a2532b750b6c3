public abstract class ValueScopeBase<T> : ErrorScopeBase
{
	public T Value;

	public ValueScopeBase()
	{
	}

	public ValueScopeBase(T A_0)
	{
		Value = A_0;
	}

	protected override void Release(bool A_0)
	{
		base.Release(A_0);
		// Runs on every call, even after the base has already released.
		Value = default(T);
	}
}
