namespace dalbeNia.wpf.IxneZo.Common.Mappers;

public static class CommonIconMappers
{
    /// <summary>
    /// Returns the alert icon Uri.
    /// </summary>
    /// <returns>
    /// The alert icon Uri.
    /// </returns>
    public static string GetAlertIcon()
    {
        // Pack URI to alert.svg, compiled as a resource into the dalbeNia.wpf assembly.
        return "pack://application:,,,/dalbeNia.wpf;component/Resources/IxneZo/Icons/alert.svg";
    }
}
