/*
 * Formats a list of validity periods as display text, one "start - end" line per period. Dates use
 * the culture's short date pattern, and open ends show the shared Instantly and Indefinitely
 * strings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using JaldaTra.Application.Roles;
using JaldaTra.Shared;

namespace dalbeNia.wpf.IxneZo.Common.Converters;

public class ValidityPeriodListToStringConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        var validityPeriods = value as List<ValidityPeriod>;

        // Null, and any value that is not a List<ValidityPeriod>, is shown the same as an empty
        // list: one unbounded range.
        if (validityPeriods == null)
        {
            return SharedStrings.Instantly + " - " + SharedStrings.Indefinitely;
        }
        else if (!validityPeriods.Any())
        {
            return SharedStrings.Instantly + " - " + SharedStrings.Indefinitely;
        }
        else
        {
            // Example: a period with only an end date gives "Instantly - <end>", and one with only
            // a start date gives "<start> - Indefinitely".
            var list = validityPeriods.Select(vp =>
            {
                var start = vp.ValidFromConvertedToTimeZone?.ToString("d", culture) ?? SharedStrings.Instantly;
                var end = vp.ValidToConvertedToTimeZone?.ToString("d", culture) ?? SharedStrings.Indefinitely;
                return start + " - " + end;
            });

            // Lines are joined with Environment.NewLine, so the text has no trailing line break.
            return String.Join(global::System.Environment.NewLine, list);
        }
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
