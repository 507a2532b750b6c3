/*
 * A TabItem subclass that turns the routed CloseTabCommand into a bubbling Closed routed event, so
 * a container higher in the visual tree can decide how to remove the tab. The static constructor
 * registers a class-level command binding once for the type, which makes every instance handle the
 * command without per-instance setup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace dalbeNia.wpf.IxneZo.Common.Controls
{
    public class IxneZoTabItem : TabItem
    {
        public static readonly DependencyProperty CloseTabToolTipProperty =
            DependencyProperty.Register(
                nameof(CloseTabToolTip),
                typeof(string),
                typeof(IxneZoTabItem),
                new PropertyMetadata(string.Empty));

        /// <summary>
        /// Routed command that buttons inside the tab template can target; execution reaches
        /// OnCloseTabExecuted through the class binding.
        /// </summary>
        public static readonly RoutedCommand CloseTabCommand =
            new("CloseTabCommand", typeof(IxneZoTabItem));

        public static readonly RoutedEvent ClosedEvent =
            EventManager.RegisterRoutedEvent(nameof(Closed), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(IxneZoTabItem));

        public event RoutedEventHandler Closed
        {
            add => AddHandler(ClosedEvent, value);
            remove => RemoveHandler(ClosedEvent, value);
        }

        public string CloseTabToolTip
        {
            get => (string)GetValue(CloseTabToolTipProperty);
            set => SetValue(CloseTabToolTipProperty, value);
        }

        static IxneZoTabItem()
        {
            // A class binding applies to all instances, and CanCloseTab always answers true, so
            // closing is never disabled here.
            CommandManager.RegisterClassCommandBinding(
                typeof(IxneZoTabItem),
                new CommandBinding(
                    CloseTabCommand,
                    OnCloseTabExecuted,
                    CanCloseTab));
        }

        private static void OnCloseTabExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (sender is IxneZoTabItem tabItem)
            {
                // The tab is set as the event source, so bubbling handlers can tell which tab
                // asked to close even if they are attached to a parent.
                var args = new RoutedEventArgs(ClosedEvent, tabItem);
                tabItem.RaiseEvent(args);
            }
        }

        private static void CanCloseTab(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
    }
}
