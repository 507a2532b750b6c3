/*
 * Chooses between two DataTemplates, assigned through properties, by whether a NodeViewModel item
 * is editable.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldaTra.Presentation.NodeEditor.Templates
{
    internal class NodeEditTemplateSelector : DataTemplateSelector
    {
        private DataTemplate _editableTemplate;
        private DataTemplate _readOnlyTemplate;

        public DataTemplate EditableTemplate
        {
            get { return _editableTemplate; }
            set { _editableTemplate = value; }
        }

        public DataTemplate ReadOnlyTemplate
        {
            get { return _readOnlyTemplate; }
            set { _readOnlyTemplate = value; }
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var node = item as NodeViewModel;

            // Null and any item that is not a NodeViewModel get a fresh empty DataTemplate instead
            // of null.
            if (node == null)
                return new DataTemplate();

            // If the matching template property was never assigned, this returns null.
            if (node.IsEditable)
                return EditableTemplate;
            else
                return ReadOnlyTemplate;
        }
    }
}
