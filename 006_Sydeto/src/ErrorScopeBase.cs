/*
 * Wraps an ErrorInfo so a scope can record an error, detect it through a nonzero code, and copy it
 * into an outer ErrorInfo; disposing closes and drops it.
 */
using System;

public abstract class ErrorScopeBase : IDisposable
{
	public ErrorInfo Error = new ErrorInfo();

	private bool disposed;

	protected ErrorScopeBase()
	{
	}

	public bool HasError()
	{
		return Error.Code != 0;
	}

	public bool PropagateTo(ErrorInfo target)
	{
		bool flag = HasError();
		if (flag)
		{
			target.CopyFrom(Error);
		}
		return flag;
	}

	protected virtual void Release(bool disposing)
	{
		if (!disposed)
		{
			if (disposing)
			{
				if (Error != null)
				{
					Error.Close();
				}
				Error = null;
			}
			disposed = true;
		}
	}

	public void Dispose()
	{
		this.Release(true);
		GC.SuppressFinalize(this);
	}
}
