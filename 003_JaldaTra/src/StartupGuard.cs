using System.Diagnostics;
using System.Windows.Threading;

namespace JaldaTra;

public enum StartupGuardMode
{
	Strict,
}

/// <summary>
/// The guard App.Main consults before it builds the application. Strict refuses a start under an
/// attached debugger. A registered timeout watches the start on a thread of its own and runs its
/// action when the process was held still (as at a debugger break) for longer than the timeout;
/// the watch ends once the application's dispatcher first goes idle. A normal start passes both.
/// </summary>
public static class StartupGuard
{
	private const int CheckIntervalMilliseconds = 500;

	public static bool ShouldExit(StartupGuardMode mode)
	{
		return mode == StartupGuardMode.Strict && Debugger.IsAttached;
	}

	public static void RegisterTimeout(Action onTimeout, int timeoutMilliseconds, CancellationToken cancellationToken)
	{
		var started = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
		Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(started.Cancel));

		var thread = new Thread(() =>
		{
			var stopwatch = Stopwatch.StartNew();
			while (!started.Token.WaitHandle.WaitOne(CheckIntervalMilliseconds))
			{
				if (stopwatch.ElapsedMilliseconds > timeoutMilliseconds)
				{
					onTimeout();
					return;
				}

				stopwatch.Restart();
			}
		})
		{
			IsBackground = true,
		};
		thread.Start();
	}
}
