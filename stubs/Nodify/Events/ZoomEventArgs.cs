// Stand-in for the unserved Nodify package, written from its callers in this repository: a zoom
// request by a factor, around a point of the graph.
using System.Windows;

namespace Nodify.Events;

public class ZoomEventArgs : EventArgs
{
    public ZoomEventArgs(double zoom, Point location)
    {
        Zoom = zoom;
        Location = location;
    }

    public double Zoom { get; }

    public Point Location { get; }
}
