/*
 * Holds any object in a bindable DataContext dependency property on a Freezable, so the proxy can
 * live in a resource dictionary and pass that value to elements referencing it.
 */
using System.Windows;

namespace JaldaTra.Presentation.NodeEditor.Common
{
    public class BindingProxy : Freezable
    {
        public static readonly DependencyProperty DataContextProperty =
            DependencyProperty.Register("DataContext", typeof(object), typeof(BindingProxy), new UIPropertyMetadata(null));

        /// <summary>
        /// Freezable requires this override; WPF creates clones and frozen copies through it.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }

        public object DataContext
        {
            get { return (object)base.GetValue(DataContextProperty); }
            set { base.SetValue(DataContextProperty, value); }
        }
    }
}
