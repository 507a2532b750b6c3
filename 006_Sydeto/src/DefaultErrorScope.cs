/// <summary>
/// Concrete, non-generic error scope; all behavior comes from ErrorScopeBase.
/// </summary>
public class DefaultErrorScope : ErrorScopeBase
{
	public DefaultErrorScope()
	{
	}
}
