/*
 * Code-behind for a signup view that connects its password box to a SignupViewModel. Each password
 * edit is pushed to the view model as a SecureString, the view model's PasswordCleared event
 * empties the box, and releasing Enter inside the panel runs the signup command. The view model is
 * looked up from DataContext on every access.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using dalbeNia.wpf.IxneZo.Common.Controls;

namespace dalbeNia.wpf.IxneZo.Login.Signup
{
    /// <summary>
    /// Interaction logic for Signup.xaml
    /// </summary>
    internal partial class Signup : IDisposable
    {
        public Signup()
        {
            InitializeComponent();
            DataContextChanged += Signup_DataContextChanged;
        }

        /// <summary>
        /// Is null when DataContext is unset or of another type, so every handler checks it first.
        /// </summary>
        private SignupViewModel? SignupViewModel => DataContext as SignupViewModel;

        public void Dispose()
        {
            if (SignupViewModel != null)
            {
                SignupViewModel.PasswordCleared -= ViewModel_PasswordCleared;
                DataContextChanged -= Signup_DataContextChanged;
            }
        }

        private void Signup_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (SignupViewModel == null)
            {
                return;
            }

            // Removing before adding keeps a repeated DataContext change to the same view model
            // from attaching the handler twice.
            SignupViewModel.PasswordCleared -= ViewModel_PasswordCleared;
            SignupViewModel.PasswordCleared += ViewModel_PasswordCleared;
        }

        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (sender is PasswordBox passwordBox && SignupViewModel != null)
            {
                // Passes the box's SecureString rather than the plain-text Password string.
                SignupViewModel.SignUpPassword = passwordBox.SecurePassword;
            }
        }

        private void ViewModel_PasswordCleared(object? sender, EventArgs e)
        {
            SignupPasswordBox.Password = string.Empty;
        }

        /// <summary>
        /// PreviewKeyUp tunnels from the panel down, so Enter released in any child control reaches
        /// this handler; other keys are ignored.
        /// </summary>
        private void SignupPanel_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Enter:
                    if (SignupViewModel != null)
                    {
                        SignupViewModel.SignupCommand.Execute(null);
                    }

                    break;
            }
        }
    }
}
