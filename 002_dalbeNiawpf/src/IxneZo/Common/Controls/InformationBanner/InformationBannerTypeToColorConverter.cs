/*
 * Turns an InformationBannerType into a background brush taken from the application's resources,
 * for bindings that only flow from source to target. Help and Information share one brush, while
 * Warning, Tip and Error each get their own. Any other input gives Binding.DoNothing, which leaves
 * the bound property as it was.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace dalbeNia.wpf.IxneZo.Common.Controls.InformationBanner
{
    internal class InformationBannerTypeToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Typed as object because it holds either a resource brush or the Binding.DoNothing
            // sentinel.
            object background;
            InformationBannerType bannerType;
            // The type check turns away null and values of any other type.
            if (value is InformationBannerType)
            {
                bannerType = (InformationBannerType)value;

                switch (bannerType)
                {
                    case InformationBannerType.Help:
                        // The brush is looked up by key in Application.Current.Resources each time
                        // the converter runs, so that dictionary must be set up by then.
                        background = Application.Current.Resources["SurfaceContainerBrush"];
                        break;

                    case InformationBannerType.Information:
                        background = Application.Current.Resources["SurfaceContainerBrush"];
                        break;

                    case InformationBannerType.Warning:
                        background = Application.Current.Resources["ExtendedOrangeContainerBrush"];
                        break;

                    case InformationBannerType.Tip:
                        background = Application.Current.Resources["TertiaryContainerBrush"];
                        break;

                    case InformationBannerType.Error:
                        background = Application.Current.Resources["ErrorContainerBrush"];
                        break;

                    default:
                        // Reached by an enum value outside the five named kinds, such as an
                        // integer cast to InformationBannerType.
                        background = Binding.DoNothing;
                        break;
                }
            }
            else
            {
                background = Binding.DoNothing;
            }
            return background;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A TwoWay or OneWayToSource binding that writes back through this converter throws
            // here.
            throw new NotImplementedException();
        }
    }
}
