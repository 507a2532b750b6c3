/*
 * Holds the observable state of one editor node, with the toolkit generating a notifying property
 * for each annotated field. Location changes are forwarded to LocationChanged subscribers, and
 * each title change is copied into AutomationId.
 */
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaldaTra.Presentation.NodeEditor
{
    public partial class NodeViewModel : ObservableObject
    {
        // Event to notify when location changes
        public event EventHandler<Point>? LocationChanged;
        
        [ObservableProperty]
        private Point _anchor;

        [ObservableProperty]
        private string _automationId = "New";

        [ObservableProperty]
        private NodeTypeViewModel _currentType;

        [ObservableProperty]
        private bool _isDraft;

        [ObservableProperty]
        private string _description;

        [ObservableProperty]
        private bool _isActive;

        /// <summary>
        /// Each new instance gets its own Guid when it is constructed.
        /// </summary>
        [ObservableProperty]
        private Guid _id = Guid.NewGuid();

        [ObservableProperty]
        private bool _isEditable = true;

        [ObservableProperty]
        private Point _location;

        [ObservableProperty]
        private Size _size;

        /// <summary>
        /// Adding to or removing from this list raises no change notification; only assigning a new
        /// list does.
        /// </summary>
        [ObservableProperty]
        private List<NodeLink> _links = new List<NodeLink>();

        [ObservableProperty]
        private string _title;

        [ObservableProperty]
        private string _timeZoneId;

        [ObservableProperty]
        private object _parentObject;

        [ObservableProperty]
        private Point _targetLocation = new Point(0, 0);

        // Partial methods for property change notifications
        partial void OnLocationChanged(Point value)
        {
            // Invoke the event when location changes
            LocationChanged?.Invoke(this, value);
        }

        /// <summary>
        /// Runs only after Title actually changes, so a new title replaces whatever AutomationId
        /// held, including the default "New".
        /// </summary>
        partial void OnTitleChanged(string value)
        {

            AutomationId = value;
        }
    }
}
