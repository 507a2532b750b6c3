using System.Windows;
using System.Windows.Interop;
using FormsScreen = System.Windows.Forms.Screen;

namespace dalbeNia.wpf.Common;

/// <summary>
/// The screen a WPF window is on, with its bounds in device pixels.
/// </summary>
public class WpfScreen
{
    private readonly FormsScreen _screen;

    private WpfScreen(FormsScreen screen)
    {
        _screen = screen;
    }

    public Rect DeviceBounds => new(_screen.Bounds.X, _screen.Bounds.Y, _screen.Bounds.Width, _screen.Bounds.Height);

    /// <summary>
    /// A window without a handle yet gets the primary screen.
    /// </summary>
    public static WpfScreen GetScreenFrom(Window window)
    {
        var handle = new WindowInteropHelper(window).Handle;
        return new WpfScreen(handle == IntPtr.Zero ? FormsScreen.PrimaryScreen! : FormsScreen.FromHandle(handle));
    }
}
