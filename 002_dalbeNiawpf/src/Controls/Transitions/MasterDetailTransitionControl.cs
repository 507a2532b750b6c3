using System.Windows;
using System.Windows.Controls;

namespace dalbeNia.wpf.Controls.Transitions
{
    /// <summary>
    /// A control that transitions between two items using a master-detail pattern.
    /// </summary>
    public class MasterDetailTransitionControl : Control
    {
        /// <summary>
        /// The dependency property for the Master content.
        /// </summary>
        public static readonly DependencyProperty MasterProperty = DependencyProperty.Register(nameof(Master), typeof(object), typeof(MasterDetailTransitionControl), null);
        
        /// <summary>
        /// The dependency property for the Detail content.
        /// </summary>
        public static readonly DependencyProperty DetailProperty = DependencyProperty.Register(nameof(Detail), typeof(object), typeof(MasterDetailTransitionControl), null);
        
        /// <summary>
        /// Gets or sets the detail content for the transition.
        /// </summary>
        public object Detail
        {
            get
            {
                // XAML and bindings set the value through the property system, not this wrapper,
                // so logic added here would be skipped.
                return GetValue(DetailProperty);
            }
            set
            {
                SetValue(DetailProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the master content for the transition.
        /// </summary>
        public object Master
        {
            get
            {
                return GetValue(MasterProperty);
            }
            set
            {
                SetValue(MasterProperty, value);
            }
        }


        /// <summary>
        /// Shows the detail content by transitioning to the Detail state.
        /// </summary>
        public void ShowDetail()
        {
            // The name must match a visual state in the control template; if none matches, nothing
            // changes. Passing true plays any transition animations the template defines.
            VisualStateManager.GoToState(this, "Detail", true);
        }

        /// <summary>
        /// Shows the master content by transitioning to the Master state.
        /// </summary>
        public void ShowMaster()
        {
            // "Master" and "Detail" are the only state names this control requests.
            VisualStateManager.GoToState(this, "Master", true);
        }
    }
}
