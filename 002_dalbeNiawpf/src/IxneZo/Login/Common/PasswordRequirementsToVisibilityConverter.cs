/*
 * Inverse of the negation converter: it shows an element only when the bound List of
 * PasswordRequirementErrors contains the enum value given as parameter. A null value, an empty
 * list or a parameter of another type gives Collapsed. ConvertBack is not supported.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using JaldaTra.Domain.Security;

namespace dalbeNia.wpf.IxneZo.Login.Common;

public class PasswordRequirementsToVisibilityConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value == null) return Visibility.Collapsed;

        var passwordErrors = value as List<PasswordRequirementErrors>;

        if (parameter is not PasswordRequirementErrors enumParameter) return Visibility.Collapsed;

        if (passwordErrors is { Count: 0 }) return Visibility.Collapsed;

        // passwordErrors is null when the value is not such a List, and the null-conditional check
        // turns that case into Collapsed.
        return passwordErrors?.Contains(enumParameter) == true ? Visibility.Visible : Visibility.Collapsed;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
        throw new NotImplementedException();
}
