/*
 * A search box that runs a bound async command with its text when Enter is pressed, and runs the
 * command once with an empty string when the box is cleared after a search. Typed and pasted input
 * is checked with RegexValidation.IsValidTextPattern, and text that fails the check is blocked
 * before it reaches the input box. The handlers share _lastSearch. It is written after a command
 * finishes and read by the text-changed handler to decide whether a reset search is needed.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaldaTra.Domain.Common.Validation;

namespace dalbeNia.wpf.IxneZo.Common.Controls;

partial class SearchTextBox 
{
    public static readonly DependencyProperty SearchCommandProperty;
    public static readonly DependencyProperty IsBusyProperty;
    public static readonly DependencyProperty SearchTextProperty;
    public static readonly DependencyProperty HintTextProperty;

    /// <summary>
    /// Text of the last completed search. Empty means there is no search to reset when the box is
    /// cleared.
    /// </summary>
    private string _lastSearch = string.Empty;

    public string HintText
    {
        get => (string)GetValue(HintTextProperty);
        set => SetValue(HintTextProperty, value);
    }


    public string SearchText
    {
        get => (string)GetValue(SearchTextProperty);
        set => SetValue(SearchTextProperty, value); 
    }

    public CommunityToolkit.Mvvm.Input.IAsyncRelayCommand<string> SearchCommand
    {
        get => (CommunityToolkit.Mvvm.Input.IAsyncRelayCommand<string>)GetValue(SearchCommandProperty);
        set => SetValue(SearchCommandProperty, value);
    }

    public bool IsBusy
    {
        get => (bool)GetValue(IsBusyProperty);
        set => SetValue(IsBusyProperty, value);  
    }

    /// <summary>
    /// Registers the four dependency properties. SearchCommand and SearchText default to null, and
    /// IsBusy defaults to false.
    /// </summary>
    static SearchTextBox()
    {
        SearchCommandProperty = DependencyProperty.Register("SearchCommand", typeof(CommunityToolkit.Mvvm.Input.IAsyncRelayCommand<string>),
            typeof(SearchTextBox), new PropertyMetadata(null));

        IsBusyProperty = DependencyProperty.Register("IsBusy", typeof(bool), typeof(SearchTextBox), new PropertyMetadata(false));

        SearchTextProperty = DependencyProperty.Register("SearchText", typeof(string), typeof(SearchTextBox), new PropertyMetadata(null));

        HintTextProperty = DependencyProperty.Register("HintText", typeof(string), typeof(SearchTextBox), new PropertyMetadata(default(string)));
    }

    public SearchTextBox()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Handle different key down commands.
    /// </summary>
    /// <param name="sender">Sender object.</param>
    /// <param name="e">Arguments.</param>
    private void SearchTextBox_OnKeyDown(object sender, KeyEventArgs e)
    {
        switch (e.Key)
        {
            // If user pressed Enter search will be executed.
            case Key.Enter:

                // Enter on an empty box does nothing, so clearing the search is left to the
                // text-changed handler.
                if (string.IsNullOrEmpty(SearchInputTextBox.Text))
                    return;

                // The returned task is not awaited, so the key handler returns before the search
                // finishes.
                HandleKeyDown(SearchInputTextBox.Text);
                break;
        }
    }

    /// <summary>
    /// Handle enter key pressed down.
    /// </summary>
    /// <returns>No return value.</returns>
    private async Task HandleKeyDown(string searchText)
    {
        // Without a bound command nothing runs and _lastSearch keeps its old value.
        if (SearchCommand is null)
            return;

        // Invalid text not search for it.
        if (!RegexValidation.IsValidTextPattern(SearchInputTextBox.Text))
            return;

        // Execute current search.
        await SearchCommand.ExecuteAsync(searchText);

        // Set last search text.
        _lastSearch = searchText;
    }

    /// <summary>
    /// Handle search text changed event.
    /// </summary>
    /// <param name="sender">Sender object.</param>
    /// <param name="e">Arguments.</param>
    private void SearchInputTextBox_OnTextChanged(object sender, TextChangedEventArgs e)
    {
        if (string.IsNullOrEmpty(SearchInputTextBox.Text))
        {
            // For example, after searching "abc" and deleting every character, the command runs
            // once with an empty string. Later empty changes skip it because _lastSearch is then
            // empty.
            if (!string.IsNullOrEmpty(_lastSearch))
                _ = SearchCommand?.ExecuteAsync(string.Empty);

            _lastSearch = string.Empty;
        }
    }

    private void SearchInputTextBox_OnPreviewTextInput(object sender, TextCompositionEventArgs e)
    {
        if (sender is not TextBox textBox) return;

        // Checks the text as it would read after insertion at the caret. For example, "ab" with
        // the caret at 1 and input "x" checks "axb". Marking the event handled rejects the
        // keystroke.
        if (RegexValidation.IsValidTextPattern(textBox.Text.Insert(textBox.CaretIndex, e.Text)))
            return;

        e.Handled = true;
    }

    private void SearchInputTextBox_OnPasting(object sender, DataObjectPastingEventArgs e)
    {
        if (!(sender is TextBox))
            return;

        // Only Unicode text may be pasted, and any other format cancels the paste.
        if (e.FormatToApply != "UnicodeText")
        {
            e.CancelCommand();
            e.Handled = true;
            return;
        }

        string? newText= null;

        var result = e.DataObject.GetData(e.FormatToApply);

        if (result is not null)
        {
            newText = result.ToString();
        }

        // If the data object yields nothing, the paste continues without the pattern check.
        if (newText is null)
            return;

        // Only the pasted fragment is checked here, not the combined text the box would hold after
        // the paste.
        if(!RegexValidation.IsValidTextPattern(newText))
        {
            e.CancelCommand();
            e.Handled = true;
            return;
        }
    }
}
