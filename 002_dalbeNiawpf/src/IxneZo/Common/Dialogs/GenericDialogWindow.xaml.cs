using System.Windows;
using System.Windows.Input;

namespace dalbeNia.wpf.IxneZo.Common.Dialogs;

/// <summary>
/// Interaction logic for GenericDialogWindow.xaml
/// </summary>
public partial class GenericDialogWindow
{
    /// <summary>
    /// Constructor
    /// </summary>
    public GenericDialogWindow()
    {
        // initialize language translation service
        var languageTranslationService = ServiceLocator.GetService<ILocalizationService>();
        // Culture is refreshed before InitializeComponent so text resolved while the XAML loads
        // uses the current language.
        languageTranslationService.RefreshCulture();
        InitializeComponent();
    }

    /// <summary>
    /// Dialog mouse down, allow dragging.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Dialog_MouseDown(object sender, MouseButtonEventArgs e)
    {
        // DragMove throws unless the left button is pressed, so other buttons are ignored.
        if (e.ChangedButton == MouseButton.Left) DragMove();
    }
}
