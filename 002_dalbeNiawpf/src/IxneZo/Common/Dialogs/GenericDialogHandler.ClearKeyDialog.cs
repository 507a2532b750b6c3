using System.Threading.Tasks;
using dalbeNia.wpf.IxneZo.Keys.ClearKeyDialog;
using MaterialDesignThemes.Wpf;
using UserInterfaceConstants = JaldaTra.Presentation.UserInterfaceConstants;

namespace dalbeNia.wpf.IxneZo.Common.Dialogs;

// The clear-key dialog's opener, moved unchanged out of GenericDialogHandler.cs so that the rest
// of the handler builds while the clear-key dialog waits (see "Not yet building").
public static partial class GenericDialogHandler
{
    public static async Task ShowClearKeyDialog(IViewModelLocator viewModelLocator)
    {
        var clearKeyDialogViewModel = viewModelLocator.Resolve<ClearKeyDialogViewModel>();
        await DialogHost.Show(new ClearKeyDialog
        {
            Width = DefaultDialogWidth,
            DataContext = clearKeyDialogViewModel
        }, UserInterfaceConstants.MainDialog);
    }
}
