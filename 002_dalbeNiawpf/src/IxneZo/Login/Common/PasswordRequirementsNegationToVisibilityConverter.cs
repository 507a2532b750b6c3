/*
 * One-way converter that hides an element when the bound error list contains the
 * PasswordRequirementErrors value given as parameter. Null, a value that is not a List, an empty
 * list or a parameter of another type all give Visible. For example, a list holding the
 * parameter's value gives Collapsed. ConvertBack is not supported.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using JaldaTra.Domain.Security;

namespace dalbeNia.wpf.IxneZo.Login.Common;

public class PasswordRequirementsNegationToVisibilityConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value == null) return Visibility.Visible;

        var passwordErrors = value as List<PasswordRequirementErrors>;

        if (passwordErrors == null) return Visibility.Visible;

        if (parameter is not PasswordRequirementErrors enumParameter) return Visibility.Visible;

        if (passwordErrors is { Count: 0 }) return Visibility.Visible;

        return passwordErrors.Contains(enumParameter) ? Visibility.Collapsed : Visibility.Visible;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
        throw new NotImplementedException();
}
