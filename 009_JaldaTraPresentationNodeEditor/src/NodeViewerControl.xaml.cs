/*
 * WPF user control that wraps a Nodify viewer named Viewer and passes its data and events on to
 * bound commands. DataSource is pushed into the viewer's DataContext, and minimap zoom events are
 * forwarded to the viewer. A mouse-up over a StateNode runs NodeClickedCommand with that node's
 * NodeViewModel. Viewer selection changes are packaged into NodeSelectionChanges and sent to the
 * NodeSelectionChanged command.
 */
using JaldaTra.Presentation.NodeEditor.Helpers;
using Nodify;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace JaldaTra.Presentation.NodeEditor
{
    using Nodify.Events;

    /// <summary>
    /// Interaction logic for NodeViewerControl.xaml
    /// </summary>
    public partial class NodeViewerControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Typed object with a null default. The change callback sets each new value as the inner
        /// viewer's DataContext, not the control's own.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty
            .Register(
                "DataSource",
                typeof(object),
                typeof(NodeViewerControl),
                new PropertyMetadata(null,
                DataSourceChanged)
                );

        public object DataSource
        {
            get => GetValue(DataSourceProperty);
            set => SetValue(DataSourceProperty, value);
        }

        /// <summary>
        /// Registered without metadata, so the default is null and mouse-up does nothing until a
        /// command is bound.
        /// </summary>
        public static readonly DependencyProperty NodeClickedCommandProperty = DependencyProperty
            .Register(
                "NodeClickedCommand",
                typeof(ICommand),
                typeof(NodeViewerControl)
                );

        [Category("Action")]
        [Bindable(true)]
        public ICommand NodeClickedCommand
        {
            get => (ICommand)GetValue(NodeClickedCommandProperty);
            set => SetValue(NodeClickedCommandProperty, value);
        }

        public static readonly DependencyProperty NodeSelectionChangedProperty = DependencyProperty
            .Register(
                nameof(NodeSelectionChanged),
                typeof(ICommand),
                typeof(NodeViewerControl)
                );
        public ICommand NodeSelectionChanged
        {
            get => (ICommand)GetValue(NodeSelectionChangedProperty);
            set => SetValue(NodeSelectionChangedProperty, value);
        }

        public NodeViewerControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs on every change of DataSource, including a change to null, which clears the
        /// viewer's DataContext.
        /// </summary>
        private static void DataSourceChanged(DependencyObject d, 
            DependencyPropertyChangedEventArgs e)
        {
            (d as NodeViewerControl).Viewer.DataContext = e.NewValue;
        }

        private void Minimap_Zoom(object sender, ZoomEventArgs e)
        {
            // Both the scale and the point come from the minimap event, so the viewer zooms around
            // the spot chosen on the minimap.
            Viewer.ZoomAtPosition(e.Zoom, e.Location);
        }

        private void Viewer_MouseUp(object sender, MouseButtonEventArgs e)
        {
            var s = MouseHelper.GetElementUnderMouse<StateNode>(Viewer);
            // Clicks that miss a StateNode, or that happen while no command is bound, are ignored.
            if (s != null && NodeClickedCommand != null)
            {
                NodeViewModel m = s.DataContext as NodeViewModel;
                // Nodes whose DataContext is not a NodeViewModel are skipped rather than passed to
                // the command.
                if (m != null)
                {
                    NodeClickedCommand.Execute(m);
                }
            }
        }

        private void Viewer_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Cast is deferred, so a non-NodeViewModel item throws only when the command
            // enumerates AddedItems or RemovedItems.
            NodeSelectionChanges args1 = new NodeSelectionChanges
            {
                AddedItems = e.AddedItems.Cast<NodeViewModel>(),
                RemovedItems = e.RemovedItems.Cast<NodeViewModel>()
            };
            // With no command bound, the selection change is dropped.
            NodeSelectionChanged?.Execute(args1);
        }
    }
}
