/*
 * Holds the title, message text, detailed text, icon path and content view model of a generic
 * dialog. ErrorDialogContentViewModel reads DialogText and DialogDetailedText from it when
 * copying. The setters only store values and raise no change notifications.
 */
using dalbeNia.wpf.Common;
using JaldaTra.Shared;

namespace dalbeNia.wpf.IxneZo.Common.Dialogs;

public class GenericDialogBaseViewModel : ObservableValidatorBase
{
    /// <summary>
    /// Typed as the shared base class, so it can hold any kind of content view model, such as
    /// ErrorDialogContentViewModel.
    /// </summary>
    private ObservableValidatorBase? _contentViewModel;
    private string? _dialogDetailedText;
    private string _dialogIconPath;
    private string _dialogText;
    private string? _dialogTitle;

    public ObservableValidatorBase? ContentViewModel
    {
        get => _contentViewModel;
        set => _contentViewModel = value;
    }

    public string? DialogDetailedText
    {
        get => _dialogDetailedText;
        set => _dialogDetailedText = value;
    }

    public string DialogIconPath
    {
        get => _dialogIconPath;
        set => _dialogIconPath = value;
    }

    public string DialogText
    {
        get => _dialogText;
        set => _dialogText = value;
    }

    public string? DialogTitle
    {
        get => _dialogTitle;
        set => _dialogTitle = value;
    }
}
