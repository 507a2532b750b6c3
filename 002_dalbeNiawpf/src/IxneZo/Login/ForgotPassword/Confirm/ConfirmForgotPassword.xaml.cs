/*
 * Code-behind that keeps a password box and its view model in step: each password edit is copied
 * to the view model as a secure string, and when the view model raises PasswordCleared the box is
 * emptied. The subscription is made whenever the data context becomes this view model type, and
 * Dispose removes it.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Login.ForgotPassword.Confirm
{
    /// <summary>
    /// Interaction logic for ConfirmForgotPassword.xaml
    /// </summary>
    internal partial class ConfirmForgotPassword : IDisposable
    {
        public ConfirmForgotPassword()
        {
            InitializeComponent();
            // Subscribing here lets the handler attach to a view model assigned after
            // construction.
            DataContextChanged += ConfirmForgotPassword_DataContextChanged;
        }

        private ConfirmForgotPasswordViewModel? ConfirmForgotPasswordViewModel =>
            DataContext as ConfirmForgotPasswordViewModel;

        #region IDisposable Members

        bool disposed;

        public void Dispose()
        {
            if (!disposed)
            {
                // Set first, so repeated calls do nothing.
                disposed = true;

                if (ConfirmForgotPasswordViewModel != null)
                    ConfirmForgotPasswordViewModel.PasswordCleared -= ConfirmForgotPasswordViewModelOnPasswordCleared;


                DataContextChanged -= ConfirmForgotPassword_DataContextChanged;


                if (ConfirmForgotPasswordView != null)
                    ConfirmForgotPasswordView.Dispose();
            }
        }

        #endregion // IDisposable Members


        private void ConfirmForgotPassword_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (ConfirmForgotPasswordViewModel == null)
                return;

            // Removing before adding keeps one subscription if the same view model is assigned
            // again.
            ConfirmForgotPasswordViewModel.PasswordCleared -= ConfirmForgotPasswordViewModelOnPasswordCleared;
            ConfirmForgotPasswordViewModel.PasswordCleared += ConfirmForgotPasswordViewModelOnPasswordCleared;
        }

        private void ConfirmForgotPasswordViewModelOnPasswordCleared(object? sender, EventArgs e)
        {
            // PasswordBox.Password cannot be data-bound, so the view model clears it through this
            // event.
            NewPasswordBox.Password = string.Empty;
        }

        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (ConfirmForgotPasswordViewModel is null) return;

            // The SecurePassword is passed rather than the plain Password string.
            ConfirmForgotPasswordViewModel.SelectedPassword = ((PasswordBox) sender).SecurePassword;
        }
    }
}
