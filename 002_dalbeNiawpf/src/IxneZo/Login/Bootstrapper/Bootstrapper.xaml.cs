/*
 * Code-behind that refreshes the culture through the service locator before InitializeComponent
 * loads the markup.
 */
namespace dalbeNia.wpf.IxneZo.Login.Bootstrapper;

internal partial class Bootstrapper
{
    public Bootstrapper()
    {
        var localizationService = ServiceLocator.GetService<ILocalizationService>();
        localizationService.RefreshCulture();
        InitializeComponent();
    }
}
