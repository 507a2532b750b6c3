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
		// Any non-zero code counts, whatever its sign.
		return Error.Code != 0;
	}

	public bool PropagateTo(ErrorInfo A_0)
	{
		bool flag = HasError();
		if (flag)
		{
			A_0.CopyFrom(Error);
		}
		return flag;
	}

	protected virtual void Release(bool A_0)
	{
		if (!disposed)
		{
			if (A_0)
			{
				if (Error != null)
				{
					Error.Close();
				}
				// After disposal Error is null; HasError and PropagateTo then throw.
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
