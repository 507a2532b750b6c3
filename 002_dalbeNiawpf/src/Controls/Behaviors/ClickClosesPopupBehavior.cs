using Microsoft.Xaml.Behaviors;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace dalbeNia.wpf.Controls.Behaviors
{
    /// <summary>
    /// A behavior that closes a specified Popup when the associated button is clicked.
    /// </summary>
    public class ClickClosesPopupBehavior : Behavior<System.Windows.Controls.Button>
    {
        /// <summary>
        /// Dependency property for the Popup to be closed.
        /// </summary>
        public static readonly DependencyProperty PopupProperty = DependencyProperty.Register(nameof(Popup), typeof(System.Windows.Controls.Primitives.Popup), typeof(ClickClosesPopupBehavior), new PropertyMetadata(default));

        /// <summary>
        /// Gets or sets the Popup to be closed when the button is clicked.
        /// </summary>
        public System.Windows.Controls.Primitives.Popup Popup
        {
            get
            {
                // Bindings set Popup through the property system, not this wrapper.
                return  (System.Windows.Controls.Primitives.Popup)GetValue(PopupProperty);
            }
            set
            {
                SetValue(PopupProperty, value);
            }
        }

        /// <summary>
        /// Called when the behavior is attached to its associated object.
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();
            this.AssociatedObject!.Click += AssociatedObject_Click;
        }

        /// <summary>
        /// Called when the behavior is detached from its associated object.
        /// </summary>
        protected override void OnDetaching()
        {
            // Unsubscribing before base.OnDetaching, while AssociatedObject is still set, stops a
            // detached behavior from closing the popup.
            this.AssociatedObject!.Click -= AssociatedObject_Click;
            base.OnDetaching();
        }

        private void AssociatedObject_Click(object sender, RoutedEventArgs e)
        {
            // With no popup set, the click does nothing.
            if (Popup is not null)
            {
                // IsOpen binds two-way by default, so a bound source also receives false.
                Popup.IsOpen = false;
            }
        }
    }

}
