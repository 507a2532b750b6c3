using Microsoft.Xaml.Behaviors;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace dalbeNia.wpf.Controls.Behaviors
{
    /// <summary>
    /// Behavior that disables a button for a cooldown period after it is clicked.
    /// </summary>
    public class ButtonClickCooldownBehavior : Behavior<System.Windows.Controls.Button>
    {
        /// <summary>
        /// The duration of the cooldown period after which the button is re-enabled.
        /// </summary>
        public static readonly DependencyProperty CooldownDurationProperty = DependencyProperty.Register(nameof(CooldownDuration), typeof(TimeSpan), typeof(ButtonClickCooldownBehavior), new PropertyMetadata(TimeSpan.FromSeconds(30)));

        private string _contentText = string.Empty;
        private TimeSpan _remainingTime;
        private System.Windows.Threading.DispatcherTimer? _timer;

        /// <summary>
        /// Gets or sets the duration of the cooldown period after which the button is re-enabled.
        /// </summary>
        public TimeSpan CooldownDuration
        {
            get
            {
                return  (TimeSpan)GetValue(CooldownDurationProperty);
            }
            set
            {
                SetValue(CooldownDurationProperty, value);
            }
        }

        /// <summary>
        /// Cancels the cooldown for the specified button by stopping the cooldown timer and re-enabling the button.
        /// </summary>
        /// <param name="button">The button whose cooldown is cancelled.</param>
        public static void CancelCooldown(System.Windows.Controls.Button button)
        {
            // Cancels every cooldown behavior on the button; with none attached, nothing happens.
            foreach (var behavior in Interaction.GetBehaviors(button).OfType<ButtonClickCooldownBehavior>())
            {
                behavior.CancelCooldown();
            }
        }

        /// <summary>
        /// Cancels the cooldown for the associated button by stopping the cooldown timer and re-enabling the button.
        /// </summary>
        public void CancelCooldown()
        {
            // Stop the timer
            _timer!.Stop();
            // Enable the button
            AssociatedObject!.IsEnabled = true;
            // Restore the original content
            AssociatedObject!.Content = _contentText;
            // Reset the remaining time
            _remainingTime = CooldownDuration;
        }

        /// <summary>
        /// Called when the behavior is attached to its associated object.
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();
            // Captured before any countdown text is written, so the restore brings back the
            // original. Null content becomes an empty string, and non-text content comes back as
            // its ToString text.
            _contentText = AssociatedObject!.Content?.ToString() ?? string.Empty;
            this.AssociatedObject!.Click += Button_Click;
            // The remaining time is read from CooldownDuration here and at each reset, so a later
            // change is used only after the next reset.
            InitializeTimer();
        }

        private void InitializeTimer()
        {
            // Set up the timer to tick every second
            _timer = new System.Windows.Threading.DispatcherTimer
            {
                Interval = TimeSpan.FromSeconds(1)
            };
            // DispatcherTimer raises Tick on the UI thread, so the handler can change the button
            // directly.
            _timer.Tick += Timer_Tick;
            // Set the initial remaining time
            _remainingTime = CooldownDuration;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Disable the button
            AssociatedObject!.IsEnabled = false;
            // Start the timer
            _timer!.Start();
        }

        private void Timer_Tick(object? sender, EventArgs e)
        {
            // With 30 seconds, the first tick, one second after the click, shows "(29)". The label
            // stays unchanged for that first second.
            _remainingTime = _remainingTime.Subtract(TimeSpan.FromSeconds(1));
            AssociatedObject!.Content = $"{_contentText} ({_remainingTime.TotalSeconds:F0})";
            // Using <= also ends durations that are not whole seconds once they drop below zero. A
            // zero duration re-enables the button after one tick.
            if (_remainingTime <= TimeSpan.Zero)
            {
                // Stop the timer
                _timer!.Stop();
                // Enable the button
                AssociatedObject!.IsEnabled = true;
                // Restore the original content
                AssociatedObject!.Content = _contentText;
                // Reset the remaining time
                _remainingTime = CooldownDuration;
            }
        }
    }
}
