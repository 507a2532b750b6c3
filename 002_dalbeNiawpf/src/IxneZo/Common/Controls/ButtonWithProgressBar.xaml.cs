/*
 * Hosts a button whose text, command, height, automation id and busy and progress state are
 * exposed as dependency properties, so a parent view can bind them and the control's own XAML can
 * bind back to them. The wrappers below only read and write those values, and none of them
 * validate or coerce. The one behaviour in code is IsDefault: its change callback adds or removes
 * the control as the AccessKeyManager target for the Enter key, the same mechanism a WPF Button
 * uses for its own IsDefault.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace dalbeNia.wpf.IxneZo.Common.Controls
{
    /// <summary>
    /// Interaction logic for ButtonWithProgressBar.xaml
    /// </summary>
    internal partial class ButtonWithProgressBar : UserControl
    {
        /// <summary>
        /// These are registered with string names, and each must match its CLR wrapper's name, or
        /// XAML that sets the property by name will not find it.
        /// </summary>
        public static readonly DependencyProperty ButtonTextProperty = DependencyProperty.Register("ButtonText", typeof(string), typeof(ButtonWithProgressBar), new PropertyMetadata(null));
        public static readonly DependencyProperty ButtonCommandProperty = DependencyProperty.Register("ButtonCommand", typeof(ICommand), typeof(ButtonWithProgressBar), new PropertyMetadata(null));
        public static readonly DependencyProperty IsBusyProperty = DependencyProperty.Register("IsBusy", typeof(bool), typeof(ButtonWithProgressBar), new PropertyMetadata(false));
        /// <summary>
        /// Defaults to 40 device-independent units when no height is set.
        /// </summary>
        public static readonly DependencyProperty ButtonHeightProperty = DependencyProperty.Register("ButtonHeight", typeof(double), typeof(ButtonWithProgressBar), new PropertyMetadata(40d));
        /// <summary>
        /// Starts at 0 with no coercion callback, so any double is stored as given, including
        /// values outside a progress bar's range.
        /// </summary>
        public static readonly DependencyProperty ProgressValueProperty = DependencyProperty.Register("ProgressValue", typeof(double), typeof(ButtonWithProgressBar), new PropertyMetadata(0d));
        /// <summary>
        /// Only this property has a change callback; the others just store their values.
        /// </summary>
        public static readonly DependencyProperty IsDefaultProperty = DependencyProperty.Register("IsDefault", typeof(bool), typeof(ButtonWithProgressBar), new PropertyMetadata(false, OnIsDefaultChanged));
        public static readonly DependencyProperty ButtonAutomationIdProperty = DependencyProperty.Register("ButtonAutomationId", typeof(string), typeof(ButtonWithProgressBar), new PropertyMetadata(null));
        /// <summary>
        /// Defaults to true, unlike IsBusy and IsDefault, which default to false.
        /// </summary>
        public static readonly DependencyProperty HideTextWhileBusyProperty = DependencyProperty.Register("HideTextWhileBusy", typeof(bool), typeof(ButtonWithProgressBar), new PropertyMetadata(true));

        public bool HideTextWhileBusy
        {
            get => (bool)GetValue(HideTextWhileBusyProperty);
            set => SetValue(HideTextWhileBusyProperty, value);
        }

        //Help Automation
        public string ButtonAutomationId
        {
            get => (string)GetValue(ButtonAutomationIdProperty);
            set => SetValue(ButtonAutomationIdProperty, value);
        }

        public string ButtonText
        {
            get => (string)GetValue(ButtonTextProperty);
            set => SetValue(ButtonTextProperty, value);
        }

        public ICommand ButtonCommand
        {
            get => (ICommand)GetValue(ButtonCommandProperty);
            set => SetValue(ButtonCommandProperty, value);
        }

        public bool IsBusy
        {
            get => (bool)GetValue(IsBusyProperty);
            set => SetValue(IsBusyProperty, value);
        }

        public bool IsDefault
        {
            get => (bool)GetValue(IsDefaultProperty);
            set => SetValue(IsDefaultProperty, value);
        }

        public double ButtonHeight
        {
            get => (double)GetValue(ButtonHeightProperty);
            set => SetValue(ButtonHeightProperty, value);
        }

        public double ProgressValue
        {
            get => (double)GetValue(ProgressValueProperty);
            set => SetValue(ProgressValueProperty, value);
        }

        public ButtonWithProgressBar()
        {
            InitializeComponent();
        }

        private static void OnIsDefaultChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The callback is static and shared by all instances, so it first recovers the
            // instance; any other DependencyObject is ignored.
            if (d is not ButtonWithProgressBar button) return;

            var newValue = e.NewValue;
            // Only a boxed true registers; false or any other value goes to the else branch and
            // unregisters.
            if (newValue is bool b && b)
            {
                // Registering "\r" routes a press of Enter to this control as an access key.
                AccessKeyManager.Register("\r", button);
            }
            else
            {
                AccessKeyManager.Unregister("\r", button);
            }
        }
    }
}
