/*
 * Runs the application shell: the login window and the main view take turns, each opened in its
 * own Autofac lifetime scope, and the hidden MainWindow only coordinates them. Initialize applies
 * the language and checks for updates, then opens the login window. A successful login disposes
 * the login scope and opens the main view. Logout, deleted-ID logout and customer-system change
 * close the main view and reopen the login window or the main view. Network failures and session
 * re-login requests reach the rest of the program through the messenger, which the constructor
 * wires up.
 */
using Autofac;

using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo;
using dalbeNia.wpf.IxneZo.Common.Dialogs;
using dalbeNia.wpf.IxneZo.Login;
using dalbeNia.wpf.IxneZo.Login.SessionExpired;
using dalbeNia.wpf.IxneZo.Messages;

using JaldaTra.Application.Common;
using JaldaTra.Presentation;

using JaldaTra.Shared;

using MaterialDesignThemes.Wpf;

using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

using Velopack;

namespace JaldaTra
{
   /// <summary>
   /// Interaction logic for MainWindow.xaml
   /// </summary>
   public partial class MainWindow : Window
   {
      private readonly IAppTerminator appTerminator;
      private readonly IUpdateProvider updateProvider;
      private readonly IVelopackOperationRetriever operationRetriever;
      private readonly IAppNetworkStatusManager networkStatusManager;
      private readonly IUpdateCheckSettings updateCheckSettings;
      private readonly ILocalizationService localizationService;
      private readonly IPageableGridSettingsManager gridSettingsManager;
      private readonly ILanguageCatalog culture;
      /// <summary>
      /// Set by Show(bool) and closed and nulled by LoginSuccessfullyFinished; the window lives in
      /// loginScope.
      /// </summary>
      private IxneZoLoginWindow? loginWindow;
      /// <summary>
      /// The main view of the current session; CloseInstance disposes it and sets it to null, and a
      /// new one is resolved from a fresh viewScope each time it opens.
      /// </summary>
      private JaldaTraView mainView;
      private ILifetimeScope? viewScope;
      private ILifetimeScope? loginScope;

      public MainWindow(IDispatcherHelper dispatcherHelper, ILocalizationService localizationService, IAppTerminator appTerminator, IUpdateProvider updateProvider,
         IVelopackOperationRetriever operationRetriever, IAppNetworkStatusManager networkStatusManager, IUpdateCheckSettings updateCheckSettings,
         IPageableGridSettingsManager gridSettingsManager, ILanguageCatalog culture,
         IMessenger messenger, ISessionExpiredState sessionExpiredState, App app)
      {
         this.localizationService = localizationService;
         this.appTerminator = appTerminator;
         this.updateProvider = updateProvider;
         this.operationRetriever = operationRetriever;
         this.networkStatusManager = networkStatusManager;
         this.updateCheckSettings = updateCheckSettings;
         this.gridSettingsManager = gridSettingsManager;
         this.culture = culture;

         InitializeComponent();
         // A failed HTTP request anywhere in the app and a drop in connectivity both end up as the
         // same NetworkErrorMessage, so listeners need only one message type.
         app.HttpRequestFailed += (_, _) => messenger.Send(new NetworkErrorMessage());
         networkStatusManager.NetworkStatusChanged += (_, args) =>
         {
            if (!args.IsConnected)
               messenger.Send(new NetworkErrorMessage());
         };

         // Re-login requests can arrive from any thread; the dialog is shown on the application
         // dispatcher, and the reply carries the dialog's task so the sender can await the user's
         // choice.
         messenger.Register<MainWindow, SessionReLoginRequest>(this, (recipient, message) =>
            dispatcherHelper.InvokeIfRequired(System.Windows.Application.Current.Dispatcher, () => message.Reply(recipient.ShowSessionExpiredDialog())));

         // In non-production builds only, Ctrl+Alt+L in any window forces the session-expired
         // flow, provided a token is currently held.
         if (VersionInfo.IsProductionBuild == false)
            EventManager.RegisterClassHandler(typeof(Window), PreviewKeyUpEvent, new KeyEventHandler((_, keyEvent) =>
            {
               if (keyEvent.Key == Key.L
                  && (Keyboard.Modifiers & ModifierKeys.Control) > 0
                  && (Keyboard.Modifiers & ModifierKeys.Alt) > 0
                  && !string.IsNullOrEmpty(sessionExpiredState.Token))
               {
                  // Overwriting the token and opening the dialog with the current UTC time
                  // reproduces what happens when a session really expires.
                  sessionExpiredState.Token = "asd";
                  sessionExpiredState.OpenDialog(DateTime.UtcNow);
               }
            }));
      }

      /// <summary>
      /// Raised every time a login window finishes loading, including after each logout.
      /// </summary>
      public event EventHandler? WindowOpenEvent;

      /// <summary>
      /// Picks the DialogHost identifier for a window from its type name, in order: no window gives
      /// MainDialog; a name containing Wizard, AddUser or PremisesFilter gives WizardDialog;
      /// otherwise Properties gives PropertiesDialog; anything else gives MainDialog. A name
      /// containing both AddUser and Properties gives WizardDialog, because that test runs first.
      /// </summary>
      private static string GetMessengerRegistrationString(Window module)
      {
         if (module == null)
            return UserInterfaceConstants.MainDialog;
         else if (module.GetType().Name.Contains("Wizard")
            || module.GetType().Name.Contains("AddUser")
            || module.GetType().Name.Contains("PremisesFilter"))
            return UserInterfaceConstants.WizardDialog;
         else if (module.GetType().Name.Contains("Properties"))
            return UserInterfaceConstants.PropertiesDialog;
         else
            return UserInterfaceConstants.MainDialog;
      }

      /// <summary>
      /// With no saved bounds the view opens centered and maximized. Otherwise the position is
      /// applied only when Left and Top are both numbers, and the size only for positive values. A
      /// saved Minimized state comes back as Normal, so a reopened view is never hidden.
      /// </summary>
      private static void SetWindowBounds(Window instance, (WindowState state, Rect rect)? bounds)
      {
         if (bounds == null)
         {
            //It is important to set the startup location before showing the window
            instance.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            instance.WindowState = WindowState.Maximized;
            return;
         }
         instance.WindowStartupLocation = WindowStartupLocation.Manual;

         (WindowState state, Rect rect) = bounds.Value;
         if (double.IsNaN(rect.Left) == false && double.IsNaN(rect.Top) == false)
         {
            instance.Left = rect.Left;
            instance.Top = rect.Top;
         }
         if (rect.Width > 0)
            instance.Width = rect.Width;
         if (rect.Height > 0)
            instance.Height = rect.Height;

         instance.WindowState = state == WindowState.Minimized ? WindowState.Normal : state;
      }

      /// <summary>
      /// The finally block means the login window opens even when the update check or operation
      /// retrieval fails, or when some other exception escapes the inner handlers.
      /// </summary>
      public async Task Initialize()
      {
         try
         {
            try
            {
               CultureChanged();

               (bool isAvailableUpdate, TimeoutException? timeoutException) = await CheckAvailableUpdate();
               // A false result can only follow three timeouts, or one timeout while offline, so
               // timeoutException holds the last timeout here. Any other exception from the check
               // propagates instead.
               if (!isAvailableUpdate)
                  GenericDialogHandler.ShowErrorDialog(DialogStrings.UnableToCheckForUpdates, timeoutException.ToString());

               operationRetriever.Retrieve();
            }
            catch (UnsucessfulOperationException ex)
            {
               GenericDialogHandler.ShowErrorDialog(ex);
            }
            catch (UpdateException ex)
            {
               GenericDialogHandler.ShowErrorDialog(ex);
            }
         }
         finally
         {
            Show(false);
         }
      }

      /// <summary>
      /// Uses the language saved in the grid settings if the catalog lists it, else the catalog's
      /// language for the system language code. The chosen code is written back to the grid
      /// settings, so the fallback is remembered on the next start.
      /// </summary>
      private void CultureChanged()
      {
         string systemLanguageCode = localizationService.GetCurrentSystemLanguageCode();
         var settings = gridSettingsManager.GetSettings();
         Language? language = culture.GetLanguages().FirstOrDefault(i => i.LanguageCode.Equals(settings.LanguageCultureCode))
            ?? culture.GetLanguageByCode(systemLanguageCode);

         gridSettingsManager.SetLanguage(language.LanguageCode);
         this.localizationService.SetLanguage(language);
      }

      /// <summary>
      /// True means the update check finished within its time limit, whatever it found, or that
      /// checking is turned off. Each attempt gets 3 seconds. After a timeout the wait grows with
      /// the attempt number: 1, 2 and then 3 seconds, so three timeouts cost at most 9 + 6 = 15
      /// seconds. When the network is known to be down, the loop stops after the first timeout.
      /// </summary>
      private async Task<(bool isAvailableUpdate, TimeoutException? timeoutException)> CheckAvailableUpdate()
      {
         if (updateCheckSettings.IsUpdateCheckDisabled)
            return (true, null);

         int attempt = 0;
         bool isAvailableUpdate = false;
         TimeoutException? timeoutException = null;

         while (attempt < 3)
         {
            attempt++;

            try
            {
               await updateProvider.CheckForUpdateAsync().WaitAsync(TimeSpan.FromSeconds(3));
               isAvailableUpdate = true;
               break;
            }
            catch (TimeoutException ex)
            {
               timeoutException = ex;
               if (networkStatusManager?.IsNetworkConnected == false)
                  break;
               await Task.Delay(TimeSpan.FromSeconds(attempt));
            }
         }
         return (isAvailableUpdate, timeoutException);
      }

      /// <summary>
      /// Shared by the login window and the main view; shutting down the application ends both.
      /// </summary>
      private void ApplicationExitRequested(object? sender, EventArgs e)
      {
         System.Windows.Application.Current.Shutdown();
         viewScope?.Dispose();
      }

      private void OnLoginWindowLoaded(object? sender, RoutedEventArgs e)
      {
         WindowOpenEvent?.Invoke(this, EventArgs.Empty);
      }

      /// <summary>
      /// The login scope is disposed and the window is unhooked before closing, so its exit handler
      /// cannot fire. The terminator is reset before the main view opens through the parameterless
      /// Show overload.
      /// </summary>
      private void LoginSuccessfullyFinished(object? sender, EventArgs e)
      {
         if (loginScope != null)
            loginScope.Dispose();
         if (loginWindow != null)
         {
            loginWindow.Loaded -= OnLoginWindowLoaded;
            loginWindow.ApplicationExitRequested -= ApplicationExitRequested;
            loginWindow.Close();
            loginWindow = null;
         }

         appTerminator.Reset();
         Show();
      }

      /// <summary>
      /// Closes the main view and returns to login with the remembered sign-in kept.
      /// </summary>
      private void LogOutRequested(object? sender, EventArgs e)
      {
         CloseInstance();
         Show(false);
      }

      /// <summary>
      /// Same as an ordinary logout, except that the login window first clears the remembered
      /// sign-in.
      /// </summary>
      private void LogOutWhenSydetoIdDeletedRequested(object? sender, EventArgs e)
      {
         CloseInstance();
         Show(true);
      }

      /// <summary>
      /// The bounds are read before CloseInstance nulls mainView, so the new main view reopens in
      /// the same place, size and state without a new login.
      /// </summary>
      private void CustomerSystemChangeRequested(object? sender, EventArgs e)
      {
         (WindowState state, Rect rect)? bounds = GetInstanceBounds();
         CloseInstance();
         Show(bounds);
      }

      private (WindowState state, Rect rect)? GetInstanceBounds()
      {
         Rect rect;
#pragma warning disable S1121 // Assignments should not be made from within sub-expressions
         if (mainView != null)
         {
            // A maximized or minimized window reports its normal-state rectangle through
            // RestoreBounds, so the saved size is the one to restore to; in Normal state the live
            // Left, Top, Width and Height are used.
            rect = mainView.WindowState != WindowState.Normal ? mainView.RestoreBounds :
            new Rect(mainView.Left, mainView.Top, mainView.Width, mainView.Height);

            return (mainView.WindowState, rect);
         }
#pragma warning restore S1121 // Assignments should not be made from within sub-expressions
         return null;
      }

      /// <summary>
      /// Disposes the view, closes every window it owns and disposes its scope. It then unhooks all
      /// four handlers before closing, so closing the view starts no new logout or exit. Calling it
      /// with no main view open only disposes viewScope, if any.
      /// </summary>
      private void CloseInstance()
      {
         if (mainView != null)
         {
            mainView.Dispose();

            foreach (Window window in mainView.OwnedWindows.Cast<Window>())
               window.Close();
         }

         viewScope?.Dispose();

         if (mainView != null)
         {
            mainView.ApplicationExitRequested -= ApplicationExitRequested;
            mainView.LogOutRequested -= LogOutRequested;
            mainView.LogOutWhenSydetoIdDeletedRequested -= LogOutWhenSydetoIdDeletedRequested;
            mainView.CustomerSystemChangeRequested -= CustomerSystemChangeRequested;
            mainView.Close();
         }
         mainView = null;
      }

      /// <summary>
      /// Opens the login window in a lifetime scope of its own (loginScope), which LoginSuccessfullyFinished
      /// disposes before the main view opens. After the sydeTo ID was deleted, the remembered sign-in
      /// is cleared first.
      /// </summary>
      private void Show(bool clearRememberMe)
      {
         loginScope = IoCConfig.Container.BeginLifetimeScope();
         loginWindow = loginScope.Resolve<IxneZoLoginWindow>();
         if (clearRememberMe && loginWindow.DataContext is IxneZoLoginViewModel loginViewModel)
            loginViewModel.ClearRememberMeData();

         loginWindow.Loaded += OnLoginWindowLoaded;
         loginWindow.LoginSuccessfullyFinished += LoginSuccessfullyFinished;
         loginWindow.ApplicationExitRequested += ApplicationExitRequested;
         System.Windows.Application.Current.MainWindow = loginWindow;
         loginWindow.Show();
      }

      /// <summary>
      /// Shows the session-expired dialog in the dialog host of the active window and answers the
      /// re-login request with its result; closing it without a result counts as Cancel.
      /// </summary>
      private async Task<SessionReLoginResponse> ShowSessionExpiredDialog()
      {
         string dialogIdentifier = GetMessengerRegistrationString(
            System.Windows.Application.Current.Windows.OfType<Window>().FirstOrDefault(window => window.IsActive));
         // Uses the most specific live scope: the main view's, else the login window's, else the
         // root container.
         ILifetimeScope scope = viewScope ?? loginScope ?? IoCConfig.Container;
         using var viewModel = scope.Resolve<IViewModelLocator>().Resolve<SessionExpiredDialogViewModel>(dialogIdentifier);
         viewModel.Initialize();

         object? result = await DialogHost.Show(new SessionExpiredDialog { DataContext = viewModel }, dialogIdentifier);
         return new SessionReLoginResponse((SessionExpiredReLoginResult)(result ?? SessionExpiredReLoginResult.Cancel), viewModel.AccessToken);
      }

      /// <summary>
      /// Each opening gets a fresh lifetime scope, so the view, its view model and their
      /// dependencies start anew per session. The view model's Initialize runs on the thread pool
      /// without being awaited, so the window appears before loading finishes.
      /// </summary>
      private void Show((WindowState state, Rect rect)? bounds = null)
      {
         viewScope = IoCConfig.Container.BeginLifetimeScope();

         mainView = viewScope.Resolve<JaldaTraView>();

         JaldaTraViewModel viewModel = viewScope.Resolve<JaldaTraViewModel>();
         _ = Task.Run(async () => await viewModel.Initialize());

         mainView.DataContext = viewModel;
         mainView.LogOutRequested += LogOutRequested;
         mainView.LogOutWhenSydetoIdDeletedRequested += LogOutWhenSydetoIdDeletedRequested;
         mainView.CustomerSystemChangeRequested += CustomerSystemChangeRequested;
         mainView.ApplicationExitRequested += ApplicationExitRequested;
         SetWindowBounds(mainView, bounds);

         // Making the main view the application's MainWindow lets WPF treat it, rather than the
         // closed login window or this hidden shell, as the main window.
         System.Windows.Application.Current.MainWindow = mainView;

         mainView.Show();
      }
   }
}
