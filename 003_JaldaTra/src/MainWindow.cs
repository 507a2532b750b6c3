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
      private readonly IAppTerminator at;
      private readonly IUpdateProvider aum;
      private readonly IVelopackOperationRetriever vor;
      private readonly IAppNetworkStatusManager ansm;
      private readonly IUpdateCheckSettings ucs;
      private readonly ILocalizationService lts;
      private readonly IPageableGridSettingsManager pgsm;
      private readonly ILanguageCatalog culture;
      private IxneZoLoginWindow? miw;
      private JaldaTraView miv;
      private ILifetimeScope? ils;
      private ILifetimeScope? ils2;

      public MainWindow(IDispatcherHelper idh, ILocalizationService lts, IAppTerminator at, IUpdateProvider aum,
         IVelopackOperationRetriever vor, IAppNetworkStatusManager ansm, IUpdateCheckSettings ucs,
         IPageableGridSettingsManager pgsm, ILanguageCatalog culture,
         IMessenger messenger, ISessionExpiredState ses, App app)
      {
         this.lts = lts;
         this.at = at;
         this.aum = aum;
         this.vor = vor;
         this.ansm = ansm;
         this.ucs = ucs;
         this.pgsm = pgsm;
         this.culture = culture;

         InitializeComponent();
         app.HttpRequestFailed += (_, _) => messenger.Send(new NetworkErrorMessage());
         // Only a lost connection sends a message; reconnecting sends nothing.
         ansm.NetworkStatusChanged += (_, args) =>
         {
            if (!args.IsConnected)
               messenger.Send(new NetworkErrorMessage());
         };

         messenger.Register<MainWindow, SessionReLoginRequest>(this, (recipient, message) =>
            idh.InvokeIfRequired(System.Windows.Application.Current.Dispatcher, () => message.Reply(recipient.ShowSessionExpiredDialog())));

         // In non-production builds, Ctrl+Alt+L replaces an existing session token and opens the
         // session-expired dialog.
         if (VersionInfo.IsProductionBuild == false)
            EventManager.RegisterClassHandler(typeof(Window), PreviewKeyUpEvent, new KeyEventHandler((_, keyEvent) =>
            {
               if (keyEvent.Key == Key.L
                  && (Keyboard.Modifiers & ModifierKeys.Control) > 0
                  && (Keyboard.Modifiers & ModifierKeys.Alt) > 0
                  && !string.IsNullOrEmpty(ses.Token))
               {
                  ses.Token = "asd";
                  ses.OpenDialog(DateTime.UtcNow);
               }
            }));
      }

      public event EventHandler? WindowOpenEvent;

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
         // Left and Top may be NaN if the view was never placed. In that case the default position
         // is kept, and zero sizes are skipped the same way.
         if (double.IsNaN(rect.Left) == false && double.IsNaN(rect.Top) == false)
         {
            instance.Left = rect.Left;
            instance.Top = rect.Top;
         }
         if (rect.Width > 0)
            instance.Width = rect.Width;
         if (rect.Height > 0)
            instance.Height = rect.Height;

         // A minimized state reopens as Normal so the new view does not start hidden in the
         // taskbar.
         instance.WindowState = state == WindowState.Minimized ? WindowState.Normal : state;
      }

      public async Task Initialize()
      {
         try
         {
            try
            {
               CultureChanged();

               (bool isAvailableUpdate, TimeoutException? timeoutException) = await CheckAvailableUpdate();
               if (!isAvailableUpdate)
                  GenericDialogHandler.ShowErrorDialog(DialogStrings.UnableToCheckForUpdates, timeoutException.ToString());

               vor.Retrieve();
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
            // In finally, so the management view opens even if the culture setup, the update check
            // or Retrieve throws. Exceptions that are not caught here still propagate after it has
            // opened.
            Show(false);
         }
      }

      private void CultureChanged()
      {
         string systemLanguageCode = lts.GetCurrentSystemLanguageCode();
         var settings = pgsm.GetSettings();
         // The language saved in the grid settings wins. Otherwise the closest match to the system
         // language is used, and that choice is written back.
         Language? language = culture.GetLanguages().FirstOrDefault(i => i.LanguageCode.Equals(settings.LanguageCultureCode))
            ?? culture.GetLanguageByCode(systemLanguageCode);

         pgsm.SetLanguage(language.LanguageCode);
         this.lts.SetLanguage(language);
      }

      private async Task<(bool isAvailableUpdate, TimeoutException? timeoutException)> CheckAvailableUpdate()
      {
         // A disabled check is reported as a success, so no error dialog is shown.
         if (ucs.IsUpdateCheckDisabled)
            return (true, null);

         int attempt = 0;
         bool isAvailableUpdate = false;
         TimeoutException? timeoutException = null;

         while (attempt < 3)
         {
            attempt++;

            try
            {
               // WaitAsync stops waiting after 3 seconds but does not cancel the check itself.
               // Only a timeout is caught here, so any other exception from the check leaves this
               // method.
               await aum.CheckForUpdateAsync().WaitAsync(TimeSpan.FromSeconds(3));
               // Set only when the check call finishes within the timeout. Nothing here depends on
               // whether an update was found.
               isAvailableUpdate = true;
               break;
            }
            catch (TimeoutException ex)
            {
               timeoutException = ex;
               // A known loss of connection ends the retries early. Otherwise three timed-out
               // attempts with delays of 1, 2 and 3 seconds take at most 3+1+3+2+3+3 = 15 seconds.
               if (ansm?.IsNetworkConnected == false)
                  break;
               await Task.Delay(TimeSpan.FromSeconds(attempt));
            }
         }
         return (isAvailableUpdate, timeoutException);
      }

      private void ApplicationExitRequested(object? sender, EventArgs e)
      {
         System.Windows.Application.Current.Shutdown();
         ils?.Dispose();
      }

      private void OnLoginWindowLoaded(object? sender, RoutedEventArgs e)
      {
         WindowOpenEvent?.Invoke(this, EventArgs.Empty);
      }

      private void LoginSuccessfullyFinished(object? sender, EventArgs e)
      {
         if (ils2 != null)
            ils2.Dispose();
         if (miw != null)
         {
            // Handlers are detached before Close so the closing login window cannot raise them
            // again.
            miw.Loaded -= OnLoginWindowLoaded;
            miw.ApplicationExitRequested -= ApplicationExitRequested;
            miw.Close();
            miw = null;
         }

         at.Reset();
         Show();
      }

      private void LogOutRequested(object? sender, EventArgs e)
      {
         CloseInstance();
         Show(false);
      }

      private void LogOutWhenSydetoIdDeletedRequested(object? sender, EventArgs e)
      {
         CloseInstance();
         Show(true);
      }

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
         if (miv != null)
         {
            // When the view is maximized or minimized, RestoreBounds holds its normal-size
            // rectangle. Storing that together with the state lets the next view reopen in the
            // same state and later restore to the same size.
            rect = miv.WindowState != WindowState.Normal ? miv.RestoreBounds :
            new Rect(miv.Left, miv.Top, miv.Width, miv.Height);

            return (miv.WindowState, rect);
         }
#pragma warning restore S1121 // Assignments should not be made from within sub-expressions
         return null;
      }

      private void CloseInstance()
      {
         if (miv != null)
         {
            miv.Dispose();

            foreach (Window window in miv.OwnedWindows.Cast<Window>())
               window.Close();
         }

         ils?.Dispose();

         // Handlers are detached before Close, so events the closing view raises no longer reach
         // this window.
         if (miv != null)
         {
            miv.ApplicationExitRequested -= ApplicationExitRequested;
            miv.LogOutRequested -= LogOutRequested;
            miv.LogOutWhenSydetoIdDeletedRequested -= LogOutWhenSydetoIdDeletedRequested;
            miv.CustomerSystemChangeRequested -= CustomerSystemChangeRequested;
            miv.Close();
         }
         miv = null;
      }

      /// <summary>
      /// Opens the login window in a lifetime scope of its own (ils2), which LoginSuccessfullyFinished
      /// disposes before the main view opens. After the sydeTo ID was deleted, the remembered sign-in
      /// is cleared first.
      /// </summary>
      private void Show(bool clearRememberMe)
      {
         ils2 = IoCConfig.Container.BeginLifetimeScope();
         miw = ils2.Resolve<IxneZoLoginWindow>();
         if (clearRememberMe && miw.DataContext is IxneZoLoginViewModel loginViewModel)
            loginViewModel.ClearRememberMeData();

         miw.Loaded += OnLoginWindowLoaded;
         miw.LoginSuccessfullyFinished += LoginSuccessfullyFinished;
         miw.ApplicationExitRequested += ApplicationExitRequested;
         System.Windows.Application.Current.MainWindow = miw;
         miw.Show();
      }

      /// <summary>
      /// Shows the session-expired dialog in the dialog host of the active window and answers the
      /// re-login request with its result; closing it without a result counts as Cancel.
      /// </summary>
      private async Task<SessionReLoginResponse> ShowSessionExpiredDialog()
      {
         string dialogIdentifier = GetMessengerRegistrationString(
            System.Windows.Application.Current.Windows.OfType<Window>().FirstOrDefault(window => window.IsActive));
         ILifetimeScope scope = ils ?? ils2 ?? IoCConfig.Container;
         using var viewModel = scope.Resolve<IViewModelLocator>().Resolve<SessionExpiredDialogViewModel>(dialogIdentifier);
         viewModel.Initialize();

         object? result = await DialogHost.Show(new SessionExpiredDialog { DataContext = viewModel }, dialogIdentifier);
         return new SessionReLoginResponse((SessionExpiredReLoginResult)(result ?? SessionExpiredReLoginResult.Cancel), viewModel.AccessToken);
      }

      private void Show((WindowState state, Rect rect)? bounds = null)
      {
         // Each session gets its own lifetime scope, and so a fresh view and view model.
         // CloseInstance disposes that scope.
         ils = IoCConfig.Container.BeginLifetimeScope();

         miv = ils.Resolve<JaldaTraView>();

         JaldaTraViewModel viewModel = ils.Resolve<JaldaTraViewModel>();
         // The view model is initialized on the thread pool without being awaited, so the view
         // shows right away.
         _ = Task.Run(async () => await viewModel.Initialize());

         miv.DataContext = viewModel;
         miv.LogOutRequested += LogOutRequested;
         miv.LogOutWhenSydetoIdDeletedRequested += LogOutWhenSydetoIdDeletedRequested;
         miv.CustomerSystemChangeRequested += CustomerSystemChangeRequested;
         miv.ApplicationExitRequested += ApplicationExitRequested;
         SetWindowBounds(miv, bounds);

         System.Windows.Application.Current.MainWindow = miv;

         miv.Show();
      }
   }
}
