/*
 * Turns an element's Size into a half-size offset widened by a connector width given as the
 * converter parameter, giving a point near the element's centre.
 */
using System.Windows;
using System.Windows.Data;

namespace JaldaTra.Presentation.NodeEditor.Converters
{
    public class ConnectorOffsetConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null parameter converts to 0, and a string parameter is parsed with the current
            // culture.
            double connectorWidth = System.Convert.ToDouble(parameter);

            if (value is Size)
            {
                var size = (Size)value;
                // For example, Size 100x40 with parameter 10 gives (55, 25).
                return new Size((size.Width + connectorWidth) / 2, (size.Height + connectorWidth) / 2);
            }

            // Any value that is not a Size, null included, gives half the connector width on both
            // axes.
            return new Size(connectorWidth / 2, connectorWidth / 2);
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // ConvertBack runs the same formula as Convert rather than inverting it.
            double connectorWidth = System.Convert.ToDouble(parameter);

            if (value is Size)
            {
                var size = (Size)value;
                return new Size((size.Width + connectorWidth) / 2, (size.Height + connectorWidth) / 2);
            }

            return new Size(connectorWidth / 2, connectorWidth / 2);
        }
    }
}
