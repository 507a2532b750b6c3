using JaldaTra.Shared;

namespace JaldaTra;

/// <summary>
/// One copy per user session and build: the first copy owns a named mutex until it exits.
/// </summary>
public sealed class SingleInstanceManager : ISingleInstanceManager
{
	private readonly string mutexName = $"Local\\{VersionInfo.ApplicationName}-{VersionInfo.BuildHash}";
	private Mutex? mutex;
	private bool isFirstInstance;

	public bool IsFirstInstance()
	{
		if (this.mutex == null)
		{
			this.mutex = new Mutex(true, this.mutexName, out this.isFirstInstance);
		}

		return this.isFirstInstance;
	}

	public void Dispose()
	{
		if (this.mutex == null)
		{
			return;
		}

		if (this.isFirstInstance)
		{
			this.mutex.ReleaseMutex();
		}

		this.mutex.Dispose();
		this.mutex = null;
	}
}
