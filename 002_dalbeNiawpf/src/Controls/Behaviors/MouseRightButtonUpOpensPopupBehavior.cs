/*
 * Attached to any FrameworkElement, this behavior opens a bound Popup when the right mouse button
 * is released over the element. It passes the element's DataContext to the popup through its Tag,
 * so the popup's content can act on the item that was right-clicked. It listens to the tunneling
 * preview event and unsubscribes when detaching.
 */
using Microsoft.Xaml.Behaviors;

namespace dalbeNia.wpf.Controls.Behaviors
{
    public class MouseRightButtonUpOpensPopupBehavior : Behavior<System.Windows.FrameworkElement>
    {
        /// <summary>
        /// This defaults to null, and while no Popup is set, right-button releases are ignored.
        /// </summary>
        public static readonly System.Windows.DependencyProperty PopupProperty =
            System.Windows.DependencyProperty.Register(
                nameof(Popup), typeof(System.Windows.Controls.Primitives.Popup), typeof(MouseRightButtonUpOpensPopupBehavior), new System.Windows.PropertyMetadata(null));

        public System.Windows.Controls.Primitives.Popup Popup
        {
            get => (System.Windows.Controls.Primitives.Popup)GetValue(PopupProperty);
            set => SetValue(PopupProperty, value);
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.PreviewMouseRightButtonUp += AssociatedObject_PreviewMouseRightButtonUp;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.PreviewMouseRightButtonUp -= AssociatedObject_PreviewMouseRightButtonUp;
            base.OnDetaching();
        }

        private void AssociatedObject_PreviewMouseRightButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (Popup is not null)
            {
                // This only opens the popup and never closes it. The event is not marked handled,
                // so the release keeps routing to the element.
                Popup.IsOpen = true;
                ((System.Windows.FrameworkElement)Popup).Tag = (sender as System.Windows.FrameworkElement)?.DataContext;
            }
        }
    }
}
