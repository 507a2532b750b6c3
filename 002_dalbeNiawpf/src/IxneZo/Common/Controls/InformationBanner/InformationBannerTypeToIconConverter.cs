/*
 * Builds a new Uri on every call from the kind of banner it is given. Help, Information, Warning,
 * Tip and Error each point to their own SVG file under Resources/IxneZo/Icons. Null, a value of
 * another type, or an enum value outside those five gives Binding.DoNothing, so the binding keeps
 * the icon it already shows. Only source-to-target bindings can use it.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace dalbeNia.wpf.IxneZo.Common.Controls.InformationBanner
{
    /// <summary>
    /// Picks a banner icon by kind as a pack URI to an SVG resource in the dalbenia.wpf assembly.
    /// </summary>
    internal class InformationBannerTypeToIconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Typed as object because it holds either a Uri or the Binding.DoNothing sentinel.
            object uri;
            if (value is InformationBannerType)
            {
                // The cast cannot fail here, since the check above already proved the type.
                switch ((InformationBannerType)value)
                {
                    case InformationBannerType.Help:
                        uri = new Uri("pack://application:,,,/dalbenia.wpf;component/Resources/IxneZo/Icons/Help filled.svg");
                        break;

                    case InformationBannerType.Information:
                        uri = new Uri("pack://application:,,,/dalbenia.wpf;component/Resources/IxneZo/Icons/info filled.svg");
                        break;

                    case InformationBannerType.Warning:
                        uri = new Uri("pack://application:,,,/dalbenia.wpf;component/Resources/IxneZo/Icons/warning.svg");
                        break;

                    case InformationBannerType.Tip:
                        uri = new Uri("pack://application:,,,/dalbenia.wpf;component/Resources/IxneZo/Icons/Stars.svg");
                        break;

                    case InformationBannerType.Error:
                        uri = new Uri("pack://application:,,,/dalbenia.wpf;component/Resources/IxneZo/Icons/alert.svg");
                        break;

                    // Handles a number cast to InformationBannerType that matches none of the
                    // named kinds.
                    default:
                        uri = Binding.DoNothing;
                        break;
                }
            }
            else
            {
                uri = Binding.DoNothing;
            }
            return uri;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Writing the icon back to a banner kind is not supported, so a binding that tries
            // throws NotImplementedException.
            throw new NotImplementedException();
        }
    }
}
