/*
 * Code-behind that passes mouse, minimap and context-menu events from the Nodify editor to the
 * NodeEditorViewModel in DataContext. Every handler does nothing unless DataContext is that view
 * model. A left mouse-up while create-on-click is on, or the context-menu item, adds a node near
 * the mouse, makes it the only selection and runs the edit command on it. Context-menu opening and
 * right mouse-up re-query the commands' CanExecute so their enabled states are current.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Nodify;

namespace JaldaTra.Presentation.NodeEditor
{
    public partial class NodeEditorControl : UserControl
    {
        public NodeEditorControl()
        {
            InitializeComponent();
        }

        private void Minimap_Zoom(object sender, Nodify.Events.ZoomEventArgs e)
        {
            Editor.ZoomAtPosition(e.Zoom, e.Location);
        }

        private void Editor_OnPreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            var vm = DataContext as NodeEditorViewModel;
            if (vm == null)
            {
                return;
            }

            if (!vm.IsCreateOnClickEnabled)
            {
                return;
            }

            if (e.ChangedButton != MouseButton.Left)
            {
                // Any button other than left turns create mode off instead of placing a node.
                vm.IsCreateOnClickEnabled = false;
                return;
            }

            var editor = sender as NodifyEditor;
            if (editor == null)
            {
                return;
            }

            AddNodeAtMousePosition(vm, editor);
        }

        private void AddNodeAtMousePosition(NodeEditorViewModel vm, NodifyEditor editor)
        {
            // The point is shifted 40 left and 20 up from the mouse, so a click at (100, 100)
            // passes (60, 80).
            vm.AddCommand.Execute(new Point(editor.MouseLocation.X - 40, editor.MouseLocation.Y - 20));

            // Assumes AddCommand appended the new node at the end of Nodes; Last throws if Nodes
            // is empty.
            var newNode = vm.Nodes.Last();
            // Clearing first leaves the new node as the only selection for the edit command.
            vm.SelectedNodes.Clear();
            vm.SelectedNodes.Add(newNode);
            vm.EditSelectionCommand.Execute(null);
        }

        private void StateNode_OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            var vm = DataContext as NodeEditorViewModel;
            if (vm == null)
            {
                return;
            }

            vm.DeleteSelectionCommand.NotifyCanExecuteChanged();
            vm.EditSelectionCommand.NotifyCanExecuteChanged();
            vm.DisconnectSelectionCommand.NotifyCanExecuteChanged();
            vm.AddMultiplePremisesWithParentCommand.NotifyCanExecuteChanged();
            vm.DeleteRelationCommand.NotifyCanExecuteChanged();
        }

        private void Control_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var vm = DataContext as NodeEditorViewModel;
            if (vm == null)
            {
                return;
            }

            vm.EditSelectionCommand.Execute(null);
        }

        private void Editor_OnMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            var vm = DataContext as NodeEditorViewModel;
            if (vm == null)
            {
                return;
            }

            vm.AddCommand.NotifyCanExecuteChanged();
            vm.DisconnectSelectionCommand.NotifyCanExecuteChanged();
        }

        private void MenuItem_OnClick(object sender, RoutedEventArgs e)
        {
            var vm = DataContext as NodeEditorViewModel;
            if (vm == null)
            {
                return;
            }

            // The clicked item's parent ContextMenu gives the editor through PlacementTarget; the
            // casts throw if the item is not directly inside a ContextMenu.
            var editor = ((ContextMenu)((MenuItem)e.Source).Parent).PlacementTarget as NodifyEditor;
            if (editor == null)
            {
                return;
            }

            AddNodeAtMousePosition(vm, editor);
        }
    }
}
