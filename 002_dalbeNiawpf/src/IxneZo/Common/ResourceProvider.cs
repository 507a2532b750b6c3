using System.Windows.Media;

namespace dalbeNia.wpf.IxneZo.Common;

/// <summary>
/// Finds the brush among the application's resources; a missing key throws.
/// </summary>
public class ResourceProvider : IResourceProvider
{
    public SolidColorBrush GetBrush(string resourceKey) =>
        (SolidColorBrush)System.Windows.Application.Current.FindResource(resourceKey);
}
