/*
 * Attached to an Image, this behavior flips the IsOpen state of a bound Popup each time a mouse
 * button is pressed on the image. It adds the handler when attached and removes it when detaching.
 */
using Microsoft.Xaml.Behaviors;

namespace dalbeNia.wpf.Controls.Behaviors
{
    public class ImageClickTogglesPopupBehavior : Behavior<System.Windows.Controls.Image>
    {
        /// <summary>
        /// This is a dependency property, so the Popup can be set by binding in XAML. It defaults
        /// to null, and while it is null presses do nothing.
        /// </summary>
        public static readonly System.Windows.DependencyProperty PopupProperty =
            System.Windows.DependencyProperty.Register(
                nameof(Popup), typeof(System.Windows.Controls.Primitives.Popup), typeof(ImageClickTogglesPopupBehavior), new System.Windows.PropertyMetadata(null));

        public System.Windows.Controls.Primitives.Popup Popup
        {
            get => (System.Windows.Controls.Primitives.Popup)GetValue(PopupProperty);
            set => SetValue(PopupProperty, value);
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.MouseDown += AssociatedObject_Click;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.MouseDown -= AssociatedObject_Click;
            base.OnDetaching();
        }

        /// <summary>
        /// This matches the MouseDown delegate through parameter contravariance, because
        /// MouseButtonEventArgs derives from RoutedEventArgs.
        /// </summary>
        private void AssociatedObject_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (Popup is not null)
            {
                // A press on an open popup closes it, and a press on a closed popup opens it.
                Popup.IsOpen = !Popup.IsOpen;
            }
        }
    }
}
