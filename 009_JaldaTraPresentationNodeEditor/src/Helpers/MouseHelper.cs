/*
 * Hit-tests a container at the current mouse position and returns the first visual of type T
 * reached during the walk, or null if none is found.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace JaldaTra.Presentation.NodeEditor.Helpers
{
    internal static class MouseHelper
    {
        public static T GetElementUnderMouse<T>(UIElement container)
            where T : UIElement
        {
            T result = null;

            // The filter callback picks the element and ends the whole walk at the first T it
            // meets.
            VisualTreeHelper.HitTest(container,
                element =>
                {
                    if (element is T)
                    {
                        result = element as T;
                        return HitTestFilterBehavior.Stop;
                    }

                    return HitTestFilterBehavior.Continue;
                },
                hitTestResults =>
                {
                    // The result callback does no selecting; it only ends the walk at the first
                    // hit.
                    return HitTestResultBehavior.Stop;
                },
                new PointHitTestParameters(Mouse.GetPosition(container)));

            return result;
        }
    }
}
