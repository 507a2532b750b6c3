using System.Windows;
using System.Windows.Media;

namespace dalbeNia.wpf.Controls;

/// <summary>
/// Presents a visual tree through a HostVisual's VisualTarget; with no window to drive layout, the
/// RootVisual setter measures and arranges it.
/// </summary>
public class VisualTargetPresentationSource : PresentationSource
{
  public VisualTargetPresentationSource(HostVisual hostVisual)
  {
    this._visualTarget = new VisualTarget(hostVisual);

    // Registers this source with PresentationSource; Dispose removes it again.
    this.AddSource();
  }

  public override bool IsDisposed => this._isDisposed;

  public override Visual RootVisual
  {
    get => this._visualTarget.RootVisual;
    set
    {
      var oldRoot = this._visualTarget.RootVisual;

      // Set the root visual of the VisualTarget.  This visual will
      // now be used to visually compose the scene.
      this._visualTarget.RootVisual = value;

      // Tell the PresentationSource that the root visual has
      // changed.  This kicks off a bunch of stuff like the
      // Loaded event.
      this.RootChanged(oldRoot, value);

      // Kickoff layout...
      var rootElement = value as UIElement;

      if (rootElement != null)
      {
        // No parent gives a size, so the root measures at unbounded size and is arranged at
        // exactly what it asks for.
        rootElement.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
        rootElement.Arrange(new Rect(rootElement.DesiredSize));

        this.DesiredSize = rootElement.DesiredSize;
      }
      else
      {
        // A null or non-UIElement root gets no layout and reports zero size.
        this.DesiredSize = new Size(0, 0);
      }
    }
  }

  public Size DesiredSize
  {
    get => this._desiredSize;
    private set => this._desiredSize = value;
  }

  protected override CompositionTarget GetCompositionTargetCore()
  {
    return this._visualTarget;
  }

  internal void Dispose()
  {
    this.RemoveSource();

    this._isDisposed = true;
  }

  private readonly VisualTarget _visualTarget;
  private bool _isDisposed;
  private Size _desiredSize;
}
