/*
 * Runs startup, shutdown and error handling for the WPF application. Main runs the Velopack hook,
 * shows the splash unless launched by URI, builds the Autofac container and sets the static
 * services. A later instance hands its callback URI to ISsoProvider and returns without opening
 * any UI. The first instance passes the startup guard and stores the launch URI in Properties,
 * which OnStartup reads after registering the exception handlers and building the main window. All
 * exception handlers go through ShowException, and UpdateFound events are turned into a callback
 * URI for ISsoProvider on the dispatcher thread.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Autofac;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo;
using dalbeNia.wpf.IxneZo.Common.Dialogs;
using dalbeNia.wpf.IxneZo.Common.ValidationAttributes;
using JaldaTra.Presentation;
using Velopack;

namespace JaldaTra;

/// <summary>
/// Interaction logic for App.xaml
/// </summary>
public partial class App
{
	private const string SplashImageSource = "Resources/Misc/splash.png";
	/// <summary>
	/// Static so Main can show it before any App exists and the main window's open event can close
	/// it later.
	/// </summary>
	private static readonly SplashScreen Splash = new SplashScreen(SplashImageSource);
	private IUpdateCheckService? updateCheckService;

	public event EventHandler? HttpRequestFailed;

	[STAThread]
	private static void Main(string[] args)
	{
		// Velopack expects this first so its install and update hooks run before any other startup
		// work.
		VelopackApp.Build().Run();

		if (!IsUriActivation(args))
		{
			// With false the splash does not close by itself; it stays up until the main window
			// raises WindowOpenEvent.
			Splash.Show(false);
		}

		IoCConfig.Build();

		// When the container is null, the single-instance check and static wiring are skipped and
		// startup goes on.
		if (IoCConfig.Container != null)
		{
			var singleInstanceManager = IoCConfig.Container.Resolve<ISingleInstanceManager>();
			var installationManager = IoCConfig.Container.Resolve<ISsoProvider>();

			ServiceLocator.Initialize(IoCConfig.Container);
			CustomRequired.LocalizationService = IoCConfig.Container.Resolve<ILocalizationService>();
			CustomRequired.DispatcherHelper = IoCConfig.Container.Resolve<IDispatcherHelper>();

			// A later instance only passes the callback URI on and returns, so a single UI process
			// handles it.
			if (!singleInstanceManager.IsFirstInstance())
			{
				if (IsUriActivation(args))
				{
					installationManager.IsCallbackUrl(args[0]);
				}

				return;
			}
		}

		if (StartupGuard.ShouldExit(StartupGuardMode.Strict))
		{
			Environment.Exit(1);
		}

		StartupGuard.RegisterTimeout(() => Environment.Exit(1), 3000, CancellationToken.None);

		// Initialize must run before Run so Properties["LaunchUri"] is already set when OnStartup
		// reads it.
		var app = new App();
		app.Initialize(args);
		app.InitializeComponent();
		app.Run();
	}

	private static bool IsUriActivation(string[] args)
	{
		return args.Length != 0 && UriSchemeRegistrar.GetUriSchemes().Any(scheme => args[0].StartsWith(scheme + "://", StringComparison.OrdinalIgnoreCase));
	}

	private static void OnExit(object? sender, EventArgs e)
	{
		Cache.Close();

		// A failure while disposing the single-instance manager is swallowed so that exit still
		// completes.
		try
		{
			if (IoCConfig.Container != null)
			{
				var singleInstanceManager = IoCConfig.Container.Resolve<ISingleInstanceManager>();
				singleInstanceManager.Dispose();
			}
		}
		catch (Exception)
		{
			// ignored
		}
	}

	private static void EnsureExecutableOnPath()
	{
		// Called only inside OnStartup's try block, so a null container ends up in ShowException.
		var path = IoCConfig.Container!.Resolve<IPath>();
		if (path.Contains("tallaZa.exe"))
		{
			return;
		}

		if (path.Exists("tallaZa.exe"))
		{
			return;
		}

		var processPath = Environment.ProcessPath;
		// Replace swaps every ".dll" in the path, e.g. "C:\a\tallaZa.dll" becomes
		// "C:\a\tallaZa.exe".
		var executablePath = processPath != null ? processPath.Replace(".dll", ".exe") : string.Empty;
		if (!string.IsNullOrEmpty(executablePath))
		{
			path.Add(executablePath);
		}
	}

	protected override void OnStartup(StartupEventArgs e)
	{
		base.OnStartup(e);

		ToolTipService.InitialShowDelayProperty.OverrideMetadata(
			  typeof(DependencyObject), new FrameworkPropertyMetadata(
				   UserInterfaceConstants.ToolTipInitialShowDelay));

		AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
		Current.DispatcherUnhandledException += OnDispatcherUnhandledException;
		TaskScheduler.UnobservedTaskException += OnUnobservedTaskException;
		Exit += OnExit;

		try
		{
			if (IoCConfig.Container != null)
			{
				this.updateCheckService = IoCConfig.Container.Resolve<IUpdateCheckService>();
				// Subscribed before HandleLaunchUri runs, so any UpdateFound raised during that
				// call reaches OnUpdateFound.
				this.updateCheckService.UpdateFound += OnUpdateFound;

				var mainWindow = new MainWindow(
					IoCConfig.Container.Resolve<IDispatcherHelper>(),
					IoCConfig.Container.Resolve<ILocalizationService>(),
					IoCConfig.Container.Resolve<IAppTerminator>(),
					IoCConfig.Container.Resolve<IUpdateProvider>(),
					IoCConfig.Container.Resolve<IVelopackOperationRetriever>(),
					IoCConfig.Container.Resolve<IAppNetworkStatusManager>(),
					IoCConfig.Container.Resolve<IUpdateCheckSettings>(),
					IoCConfig.Container.Resolve<IPageableGridSettingsManager>(),
					IoCConfig.Container.Resolve<ILanguageCatalog>(),
					IoCConfig.Container.Resolve<IMessenger>(),
					IoCConfig.Container.Resolve<ISessionExpiredState>(),
					this);
				mainWindow.WindowOpenEvent += (_, _) => Splash.Close(TimeSpan.Zero);
				mainWindow.Initialize();
				this.MainWindow = mainWindow;
			}

			EnsureExecutableOnPath();

			if (Properties.Contains("LaunchUri"))
			{
				if (Properties["LaunchUri"] is string launchUri && !String.IsNullOrEmpty(launchUri))
				{
					this.updateCheckService?.HandleLaunchUri(launchUri);
				}
			}
		}
		catch (Exception ex)
		{
			this.ShowException(ex);
		}
	}

	private void Initialize(string[] commandLine)
	{
		if (commandLine.Length == 0)
		{
			return;
		}

		var launchUri = commandLine[0];
		if (UriSchemeRegistrar.GetUriSchemes().Any(scheme => launchUri.StartsWith(scheme + "://", StringComparison.OrdinalIgnoreCase)))
		{
			Properties["LaunchUri"] = launchUri;
		}
	}

	private void ShowException(Exception? ex)
	{
		if (ex is null)
		{
			return;
		}

		if (ex is DialogCanceledException)
		{
			return;
		}

		try
		{
			if (ex is HttpRequestException)
			{
				// Copying to a local keeps the null check and the call on the same delegate. With
				// no subscriber, an HTTP failure is not shown at all.
				var handler = HttpRequestFailed;
				if (handler != null)
				{
					handler(this, EventArgs.Empty);
				}

				return;
			}

			GenericDialogHandler.ShowErrorDialog(ex);
		}
		catch (Exception)
		{
			// Last resort when the error dialog itself throws.
			MessageBox.Show(ex.ToString());
		}
	}

	private void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
	{
		// If ExceptionObject is not an Exception, ex is null, ShowException does nothing and the
		// fatal message shows an empty error.
		var ex = e.ExceptionObject as Exception;
		this.ShowException(ex);

		if (!e.IsTerminating)
		{
			return;
		}

		try
		{
			MessageBox.Show($"Fatal error: {ex}\n Report this incident. Application will close.");
		}
		catch
		{
			//If this case we can not do much any case other than logging.
		}
	}

	private void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
	{
		this.ShowException(e.Exception);
		// Marking it handled keeps the dispatcher, and so the application, running.
		e.Handled = true;
	}

	private void OnUnobservedTaskException(object? sender, UnobservedTaskExceptionEventArgs e)
	{
		// The first inner exception is shown in place of the AggregateException wrapper;
		// SetObserved stops the runtime from escalating it.
		this.ShowException(e.Exception.InnerException ?? e.Exception);
		e.SetObserved();
	}

	private void OnUpdateFound(object? sender, UpdateNotificationEventArgs e)
	{
		// Queued on the UI dispatcher because UpdateFound may be raised on another thread.
		Dispatcher.BeginInvoke(new Action(() => OpenActivatedUri(e)));
	}

	private static void OpenActivatedUri(UpdateNotificationEventArgs e)
	{
		var command = e.GetCommand()?.ToLowerInvariant();
		if (command == null || !command.Equals(UserInterfaceConstants.UriSchemeCommand, StringComparison.InvariantCultureIgnoreCase))
		{
			return;
		}

		// The first scheme contained in the source wins, so the order of UriSchemeRegistrar.GetUriSchemes() matters.
		var scheme = UriSchemeRegistrar.GetUriSchemes().FirstOrDefault(candidate => e.GetSource().Contains(candidate));
		if (scheme == null)
		{
			return;
		}

		var uri = $"{scheme}://{UserInterfaceConstants.UriSchemeCommand}?code={e.GetCode()}";
		if (e.GetParameters().TryGetValue("state", out var state))
		{
			uri = uri + "&state=" + state;
		}

		// A null container returns quietly and drops the callback.
		var installationManager = IoCConfig.Container?.Resolve<ISsoProvider>();
		if (installationManager == null)
		{
			return;
		}

		installationManager.ProcessCallback(uri);
	}
}
