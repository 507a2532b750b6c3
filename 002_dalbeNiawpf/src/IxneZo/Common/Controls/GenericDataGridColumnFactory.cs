/*
 * Builds WPF DataGrid columns from a property's display metadata, name and type, and finds the
 * templates and styles by key in the resources of a caller-supplied element. CreateColumn picks a
 * template key prefix from the property type. With no prefix it returns a star-width text column
 * whose values pass through NullOrEmptyToDashConverter. Otherwise it returns a template column
 * that hosts a ContentControl. Both kinds take their header from ResolveLocalizedName or from the
 * property name split at its capitals.
 */
using System.ComponentModel.DataAnnotations;
using System.Resources;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using dalbeNia.wpf.Converters;
using dalbeNia.wpf.IxneZo.Common.Controls.GenericDataGridObjectTypes;
using dalbeNia.wpf.IxneZo.Common.Tags;
using dalbeNia.wpf.IxneZo.Devices;

namespace dalbeNia.wpf.IxneZo.Common.Controls;

internal static class GenericDataGridColumnFactory
{
    public static DataGridColumn CreateColumn(DisplayAttribute displayAttr, string propertyName, Type propertyType,
        FrameworkElement resourceContext)
    {
        // An empty prefix sends the property to the text column branch below; path starts as the
        // property name and is only extended for types whose sort value lives in a nested
        // property.
        string templateNamePrefix = string.Empty;
        var path = propertyName;
        var type = propertyType;
        if (type == typeof(List<Tag>))
        {
            templateNamePrefix = "Tag";
        }
        else if (type == typeof(IconAndText))
        {
            templateNamePrefix = "IconAndText";
            // Sorting uses the nested Text: a property Icon gives the path "Icon.Text", while the
            // cell still binds the whole object.
            path = $"{path}.{nameof(IconAndText.Text)}";
        }
        else if (type == typeof(bool) || type == typeof(bool?))
        {
            // Only a bool property named exactly like LockGridItem.Blocklist gets its own
            // template; all other booleans, nullable or not, share the Boolean one.
            if (path == nameof(LockGridItem.Blocklist))
            {
                templateNamePrefix = "Blocklist";
            }
            else
            {
                templateNamePrefix = "Boolean";
            }
        }
        else if (type == typeof(OnlineDeviceGridItemStatus))
        {
            templateNamePrefix = "OnlineDeviceStatus";
            path = $"{path}.{nameof(OnlineDeviceGridItemStatus.Status)}";
        }

        if (string.IsNullOrEmpty(templateNamePrefix))
        {
            var boundDataGridTextColumn = new DataGridTextColumn();

            // Binds the property name, not path, so sorting and display follow the raw value.
            boundDataGridTextColumn.Binding = new Binding(propertyName)
            {
                Converter = new NullOrEmptyToDashConverter()
            };

            // With a non-empty Display Name the header is looked up in resources; otherwise the
            // regex puts a space before each capital not at a word start, so "LastSeenTime"
            // becomes "Last Seen Time".
            boundDataGridTextColumn.Header = !string.IsNullOrEmpty(displayAttr.Name)
                ? ResolveLocalizedName(displayAttr, propertyName)
                : Regex.Replace(propertyName, "(\\B[A-Z])", " $1");
            // FindResource throws when a key is missing, so the resource context must define
            // ColumnHeaderTemplate and TextCellStyle.
            boundDataGridTextColumn.HeaderTemplate =
                (DataTemplate)resourceContext.FindResource("ColumnHeaderTemplate");
            boundDataGridTextColumn.Width = new DataGridLength(1, DataGridLengthUnitType.Star);
            boundDataGridTextColumn.CellStyle = (Style)resourceContext.FindResource("TextCellStyle");

            return boundDataGridTextColumn;
        }
        else
        {
            // The cell's content is the whole property value, and its ContentTemplate is the
            // resource keyed by the prefix plus "Template", e.g. "TagTemplate".
            FrameworkElementFactory contentControl = new FrameworkElementFactory(typeof(ContentControl));
            contentControl.SetBinding(ContentControl.ContentProperty, new Binding(propertyName));
            contentControl.SetValue(ContentControl.ContentTemplateProperty,
                resourceContext.FindResource(templateNamePrefix + "Template"));

            DataTemplate template = new DataTemplate { VisualTree = contentControl };

            // Template columns have no binding to sort by, so SortMemberPath takes path, which
            // points at the nested value for IconAndText and status types.
            var column = new DataGridTemplateColumn
            {
                Header = !string.IsNullOrEmpty(displayAttr.Name)
                    ? ResolveLocalizedName(displayAttr, propertyName)
                    : Regex.Replace(propertyName, "(\\B[A-Z])", " $1"),
                HeaderTemplate = (DataTemplate)resourceContext.FindResource("ColumnHeaderTemplate"),
                CellTemplate = template,
                SortMemberPath = path,
                Width = new DataGridLength(1, DataGridLengthUnitType.Star),
            };

            return column;
        }
    }

    public static string ResolveLocalizedName(DisplayAttribute displayAttr, string propertyName)
    {
        // The spaced property name is returned whenever no localized string is found.
        string name = Regex.Replace(propertyName, "(\\B[A-Z])", " $1");
        try
        {
            ResourceManager? resourceManager = null;
            string? localizedName = null;

            if (displayAttr.ResourceType != null)
            {
                // The resource type must expose a public static ResourceManager property; without
                // one the fallback name stays.
                var resourceProp = displayAttr.ResourceType.GetProperty("ResourceManager",
                    System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
                if (resourceProp != null)
                {
                    resourceManager = resourceProp.GetValue(null) as ResourceManager;
                }
            }

            if (resourceManager != null && !string.IsNullOrEmpty(displayAttr.Name))
            {
                // The Display Name serves as the resource key; a missing or empty string keeps the
                // fallback.
                localizedName = resourceManager.GetString(displayAttr.Name);
            }

            if (!string.IsNullOrEmpty(localizedName))
            {
                name = localizedName;
            }
        }
        catch (Exception)
        {
            // Ignore resource manager errors, fallback to regex
        }

        return name;
    }
}
