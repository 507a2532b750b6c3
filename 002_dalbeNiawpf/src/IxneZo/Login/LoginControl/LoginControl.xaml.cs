/*
 * Code-behind for a WPF login panel that clears the password box whenever its view model raises
 * PasswordCleared, runs the view model's login command on Enter, and flips the SSO toggle when its
 * label is clicked. The PasswordCleared subscription is made each time the DataContext changes,
 * and Dispose removes it along with the DataContextChanged handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace dalbeNia.wpf.IxneZo.Login.LoginControl
{
    /// <summary>
    /// The UserControl for logging in.
    /// </summary>
    internal partial class LoginControl : UserControl, IDisposable
    {
        #region Properties
        /// <summary>
        /// This classes ViewModel.
        /// </summary>
        private LoginControlViewModel? LoginControlViewModel => DataContext as LoginControlViewModel;
        #endregion


        #region Constructors
        public LoginControl()
        {
            InitializeComponent();
            DataContextChanged += Login_DataContextChanged;
        }
        #endregion


        #region Public methods
        public void Dispose()
        {
            if (LoginControlViewModel is not null)
            {
                LoginControlViewModel.PasswordCleared -= ControlViewModelPasswordCleared;
            }
            DataContextChanged -= Login_DataContextChanged;
            // Skipping LoginView when it is this control keeps Dispose from calling itself again.
            if (!ReferenceEquals(LoginView, this))
            {
                LoginView?.Dispose();
            }
        }
        #endregion


        #region Event handlers
        private void Login_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (LoginControlViewModel is not null)
            {
                // Removing before adding means assigning the same view model again still leaves
                // only one subscription.
                LoginControlViewModel.PasswordCleared -= ControlViewModelPasswordCleared;
                LoginControlViewModel.PasswordCleared += ControlViewModelPasswordCleared;
            }
        }

        private void ControlViewModelPasswordCleared(object? sender, EventArgs e)
        {
            // The view model cannot bind to PasswordBox.Password, so it signals through this event
            // instead.
            LoginPasswordBox.Password = string.Empty;
        }

        private void LoginPanel_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Enter)
            {
                return;
            }

            LoginControlViewModel?.LoginCommand.Execute(null);
        }

        private void SsoLoginTextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // IsChecked is a nullable bool, so a null state stays null after negation.
            SsoLoginToggle.IsChecked = !SsoLoginToggle.IsChecked;
        }
        #endregion
    }
}
