/*
 * Disposable that holds nothing; Dispose only suppresses finalization of this instance.
 */
using System;

public class DisposableResource : IDisposable
{
	public void Dispose()
	{
		GC.SuppressFinalize(this);
	}
}
