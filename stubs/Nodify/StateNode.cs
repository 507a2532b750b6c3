// Stand-in for the unserved Nodify package, written from its callers in this repository (the item
// templates of 009 NodeEditorControl): the box that stands for one node of the editor; its default
// look is in Themes/Generic.xaml.
using System.Windows;
using System.Windows.Controls;

namespace Nodify;

public class StateNode : ContentControl
{
    static StateNode()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(StateNode), new FrameworkPropertyMetadata(typeof(StateNode)));
    }
}
