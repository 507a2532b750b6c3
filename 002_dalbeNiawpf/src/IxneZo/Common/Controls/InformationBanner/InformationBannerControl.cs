using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SharpVectors.Converters;

namespace dalbeNia.wpf.IxneZo.Common.Controls.InformationBanner;

/// <summary>
/// A banner with the icon and background of its Type and a wrapped text, built in code (the first
/// commit has no XAML for it); the audit-trail properties place it inside their document.
/// </summary>
internal class InformationBannerControl : Border
{
    private readonly SvgBitmap _icon = new()
    {
        Width = 20,
        Height = 20,
        Margin = new Thickness(0, 0, 8, 0),
        VerticalAlignment = VerticalAlignment.Top
    };

    private readonly TextBlock _text = new()
    {
        TextWrapping = TextWrapping.Wrap,
        VerticalAlignment = VerticalAlignment.Center
    };

    private InformationBannerType _type;

    public InformationBannerControl()
    {
        Padding = new Thickness(12);
        CornerRadius = new CornerRadius(8);
        var panel = new DockPanel();
        DockPanel.SetDock(_icon, Dock.Left);
        panel.Children.Add(_icon);
        panel.Children.Add(_text);
        Child = panel;
        Type = InformationBannerType.Information;
    }

    public string Text
    {
        get => _text.Text;
        set => _text.Text = value;
    }

    public InformationBannerType Type
    {
        get => _type;
        set
        {
            _type = value;
            // The converters answer Binding.DoNothing for an unknown type, which leaves the
            // current icon and background.
            if (new InformationBannerTypeToIconConverter().Convert(value, typeof(Uri), null!, CultureInfo.CurrentCulture) is Uri icon)
            {
                _icon.UriSource = icon;
            }

            if (new InformationBannerTypeToColorConverter().Convert(value, typeof(Brush), null!, CultureInfo.CurrentCulture) is Brush background)
            {
                Background = background;
            }
        }
    }
}
