/*
 * Maps a boolean hover flag to a pack URI string for a cursor file embedded in this assembly. It
 * returns an empty string when not hovering.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace JaldaTra.Presentation.NodeEditor.Converters
{
    internal class CursorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Both a non-bool value, null included, and false give the empty string.
            if (!(value is bool))
                return string.Empty;

            var hover = (bool)value;

            if (!hover)
                return string.Empty;

            return "pack://application:,,,/JaldaTra.Presentation.NodeEditor;component/Cursors/Cursor-add-premises-4.cur";

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any binding that writes back through this converter will throw here.
            throw new NotImplementedException();
        }
    }
}
