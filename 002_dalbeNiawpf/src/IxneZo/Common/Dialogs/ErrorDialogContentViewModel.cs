/*
 * Backs the content of an error dialog, with a button that shows or hides the details and a button
 * that copies text to the clipboard. The copied text comes from the attached
 * GenericDialogBaseViewModel. After a copy, the copy button is disabled for three seconds, and its
 * icon and label switch to their "copied" forms during that time. The icon path, the copy label
 * and the details label have no backing fields. Instead, the setters of the flags they depend on
 * raise change notifications for them.
 */
using dalbeNia.wpf.Common;
using JaldaTra.Shared;
using CommunityToolkit.Mvvm.Input;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace dalbeNia.wpf.IxneZo.Common.Dialogs;

public class ErrorDialogContentViewModel : ObservableValidatorBase
{
    private const string CopiedToClipboard = "pack://application:,,,/dalbenia.wpf;component/Resources/IxneZo/Icons/CopiedToClipboard.svg";
    private const string Copy = "pack://application:,,,/dalbenia.wpf;component/Resources/IxneZo/Icons/Copy.svg";

    /// <summary>
    /// Factor used by DisableCopyToClipboardForDuration to turn its seconds argument into the
    /// milliseconds that Task.Delay expects.
    /// </summary>
    private static readonly int SecondsToMilliseconds = 1000;

    private bool _copyToClipboardButtonEnabled = true;
    private bool _displayDetails = false;
    private bool _isDetailsButtonVisible = true;
    private ICommand? _copyToClipboardCommand;
    private GenericDialogBaseViewModel? _dialogBaseViewModel;
    private readonly ICommand _toggleDetailsCommand;

    public ErrorDialogContentViewModel()
    {
        // Goes through the DisplayDetails setter so that DetailsButtonText is re-notified along
        // with the flag.
        _toggleDetailsCommand = new RelayCommand(() => DisplayDetails = !DisplayDetails);
        CopyToClipboardCommand = new RelayCommand(CopyToClipboard);
    }

    public bool CopyToClipboardButtonEnabled
    {
        get => _copyToClipboardButtonEnabled;
        set
        {
            _copyToClipboardButtonEnabled = value;
            // The icon path and the button text are computed from this flag, so they are notified
            // here as well; otherwise the bound view would keep the old icon and label.
            OnPropertyChanged(nameof(CopyToClipboardButtonEnabled));
            OnPropertyChanged(nameof(CopyToClipboardIconPath));
            OnPropertyChanged(nameof(CopyToClipboardButtonText));
        }
    }
    public string CopyToClipboardButtonText
    {
        get
        {
            // A disabled button means a copy just happened, so for the three seconds after a copy
            // the label reads as copied.
            if (!CopyToClipboardButtonEnabled)
            {
                return DialogStrings.CopiedToClipboard;
            }
            return DialogStrings.CopyToClipboard;
        }
    }

    public ICommand? CopyToClipboardCommand
    {
        get => _copyToClipboardCommand;
        set => _copyToClipboardCommand = value;
    }

    public string CopyToClipboardIconPath
    {
        get
        {
            if (!CopyToClipboardButtonEnabled)
            {
                return CopiedToClipboard;
            }
            return Copy;
        }
    }
    public string DetailsButtonText
    {
        get
        {
            if (!DisplayDetails)
            {
                return SharedStrings.ShowDetails;
            }
            return SharedStrings.HideDetails;
        }
    }

    public GenericDialogBaseViewModel? DialogBaseViewModel
    {
        get => _dialogBaseViewModel;
        set => _dialogBaseViewModel = value;
    }
    public bool DisplayDetails
    {
        get => _displayDetails;
        set
        {
            _displayDetails = value;
            OnPropertyChanged(nameof(DisplayDetails));
            OnPropertyChanged(nameof(DetailsButtonText));
        }
    }

    public bool IsDetailsButtonVisible
    {
        get => _isDetailsButtonVisible;
        set => _isDetailsButtonVisible = value;
    }

    public ICommand ToggleDetailsCommand => _toggleDetailsCommand;

    private void CopyToClipboard()
    {
        // When DialogBaseViewModel is null, both parts interpolate as empty strings and the
        // clipboard receives only a newline.
        Clipboard.SetText($"{DialogBaseViewModel?.DialogText}{Environment.NewLine}{DialogBaseViewModel?.DialogDetailedText}");
        // The task is discarded, so the command returns at once while the button re-enables itself
        // in the background.
        _ = DisableCopyToClipboardForDuration(3);
    }
    private async Task DisableCopyToClipboardForDuration(int seconds)
    {
        CopyToClipboardButtonEnabled = false;
        // For the call above, this waits 3 × 1000 = 3000 ms.
        await Task.Delay(seconds * SecondsToMilliseconds);
        CopyToClipboardButtonEnabled = true;
    }
}
