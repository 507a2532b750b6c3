/*
 * Provides an attached flag that, once set to true on a Control, waits for Loaded and finds the
 * first TextBox inside it. It then limits typed and pasted characters to a small time alphabet. On
 * focus loss or Enter, it expands a bare hour number to a full "HH:00" value.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace dalbeNia.wpf.IxneZo.Common.Behaviors;

public static class TimePickerInputHelper
{
    #region class properties

    /// <summary>
    /// Only the characters are checked, not the format, so input such as "99:99" or "ma" still gets
    /// through.
    /// </summary>
    private const string Allowed = "0123456789:.apmAPM";

    public static readonly DependencyProperty EnableTimeInputHelperProperty = DependencyProperty
        .RegisterAttached("EnableTimeInputHelper", typeof(bool), typeof(TimePickerInputHelper), new PropertyMetadata(false, OnEnableTimeInputHelperChanged));

    #endregion

    #region methods

    public static void SetEnableTimeInputHelper(DependencyObject element, bool value)
    {
        element.SetValue(EnableTimeInputHelperProperty, value);
    }

    public static bool GetEnableTimeInputHelper(DependencyObject element)
    {
        return (bool)element.GetValue(EnableTimeInputHelperProperty);
    }

    private static void OnEnableTimeInputHelperChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is Control control && (bool)e.NewValue)
        {
            // The inner TextBox is searched for only after Loaded, when the control's visual
            // children exist.
            control.Loaded += TimePicker_Loaded;
        }
    }

    private static void TimePicker_Loaded(object sender, RoutedEventArgs e)
    {
        if (sender is DependencyObject parent)
        {
            var textBox = FindTextBox(parent);
            if (textBox != null)
            {
                // attach handlers
                textBox.PreviewTextInput -= TextBox_PreviewTextInput;
                // Loaded can fire more than once, so each handler is removed before it is added to
                // keep it from running twice.
                textBox.PreviewTextInput += TextBox_PreviewTextInput;
                DataObject.RemovePastingHandler(textBox, OnPaste);
                DataObject.AddPastingHandler(textBox, OnPaste);
                textBox.PreviewLostKeyboardFocus -= TextBox_PreviewLostKeyboardFocus;
                textBox.PreviewLostKeyboardFocus += TextBox_PreviewLostKeyboardFocus;

                // also format on Enter key
                textBox.PreviewKeyDown -= TextBox_PreviewKeyDown;
                textBox.PreviewKeyDown += TextBox_PreviewKeyDown;
            }
        }
    }

    /// <summary>
    /// Searches depth-first in child order and returns the first TextBox it finds, or null if there
    /// is none. It does not search inside a TextBox it finds.
    /// </summary>
    private static TextBox FindTextBox(DependencyObject parent)
    {
        var count = VisualTreeHelper.GetChildrenCount(parent);
        for (int i = 0; i < count; i++)
        {
            var child = VisualTreeHelper.GetChild(parent, i);
            if (child is TextBox tb)
            {
                return tb;
            }
            else
            {
                var found = FindTextBox(child);
                if (found != null)
                {
                    return found;
                }
            }
        }
        return null;
    }

    private static void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
    {
        // disallow any non-Allowed char
        e.Handled = e.Text.Any(c => !Allowed.Contains(c));
    }

    private static void OnPaste(object sender, DataObjectPastingEventArgs e)
    {
        if (e.DataObject.GetDataPresent(DataFormats.Text))
        {
            var text = e.DataObject.GetData(DataFormats.Text) as string;
            // The empty branch lets the paste go ahead. Empty text, text with any other character,
            // or data with no text format cancels it.
            if (!string.IsNullOrEmpty(text) && text.All(c => Allowed.Contains(c))) { }
            else e.CancelCommand();
        }
        else e.CancelCommand();
    }

    /// <summary>
    /// Runs in the tunneling preview phase, so the text is expanded before any LostKeyboardFocus
    /// handler sees it.
    /// </summary>
    private static void TextBox_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
    {
        if (sender is not TextBox tb)
        {
            return;
        }

        UpdateTextIfHour(tb);
    }

    private static void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        switch (e.Key)
        {
            case Key.Enter:
                if (sender is not TextBox tb)
                {
                    break;
                }

                // The key is not marked handled, so Enter still reaches the TextBox and its
                // parents.
                UpdateTextIfHour(tb);
                break;
        }
    }

    /// <summary>
    /// For example, "7" or " 7 " becomes "07:00" and "23" becomes "23:00". "24" is left unchanged,
    /// and "+5" or "-1" fail the digit check. The caret is then moved to the end of the text.
    /// </summary>
    private static void UpdateTextIfHour(TextBox tb)
    {
        var text = tb.Text.Trim();
        if (int.TryParse(text, out var hour) && hour >= 0 && hour <= 23 && text.All(char.IsDigit))
        {
            tb.Text = hour.ToString("D2") + ":00";
            tb.SelectionStart = tb.Text.Length;
        }
    }

    #endregion

}
