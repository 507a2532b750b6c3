// Stand-in for the unserved MaterialDesignThemes.Wpf package, written from its callers in this
// repository (002 ValidityPeriodControl, OnlinePage): a text box for a time of day. The typed time
// becomes SelectedTime (on the date it had, else today) when the box loses focus or Enter is
// pressed; each change raises SelectedTimeChanged.
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MaterialDesignThemes.Wpf;

public class TimePicker : Control
{
    public static readonly DependencyProperty SelectedTimeProperty =
        DependencyProperty.Register(nameof(SelectedTime), typeof(DateTime?), typeof(TimePicker),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedTimeChanged));

    public static readonly RoutedEvent SelectedTimeChangedEvent =
        EventManager.RegisterRoutedEvent(nameof(SelectedTimeChanged), RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<DateTime?>), typeof(TimePicker));

    private TextBox? _textBox;

    static TimePicker()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(TimePicker), new FrameworkPropertyMetadata(typeof(TimePicker)));
    }

    public event RoutedPropertyChangedEventHandler<DateTime?> SelectedTimeChanged
    {
        add => AddHandler(SelectedTimeChangedEvent, value);
        remove => RemoveHandler(SelectedTimeChangedEvent, value);
    }

    public DateTime? SelectedTime
    {
        get => (DateTime?)GetValue(SelectedTimeProperty);
        set => SetValue(SelectedTimeProperty, value);
    }

    public override void OnApplyTemplate()
    {
        if (_textBox is not null)
        {
            _textBox.LostFocus -= OnTextBoxLostFocus;
            _textBox.KeyDown -= OnTextBoxKeyDown;
        }

        base.OnApplyTemplate();
        _textBox = GetTemplateChild("PART_TextBox") as TextBox;
        if (_textBox is not null)
        {
            _textBox.LostFocus += OnTextBoxLostFocus;
            _textBox.KeyDown += OnTextBoxKeyDown;
        }

        ShowSelectedTime();
    }

    private static void OnSelectedTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var picker = (TimePicker)d;
        picker.ShowSelectedTime();
        picker.RaiseEvent(new RoutedPropertyChangedEventArgs<DateTime?>(
            (DateTime?)e.OldValue, (DateTime?)e.NewValue, SelectedTimeChangedEvent));
    }

    private void OnTextBoxLostFocus(object sender, RoutedEventArgs e) => TakeTypedTime();

    private void OnTextBoxKeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Enter)
        {
            TakeTypedTime();
        }
    }

    /// <summary>An empty box clears the time; text that is no time puts the current one back.</summary>
    private void TakeTypedTime()
    {
        string text = _textBox?.Text.Trim() ?? string.Empty;
        if (text.Length == 0)
        {
            SetCurrentValue(SelectedTimeProperty, null);
        }
        else if (DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.NoCurrentDateDefault, out DateTime typed))
        {
            SetCurrentValue(SelectedTimeProperty, (SelectedTime?.Date ?? DateTime.Today) + typed.TimeOfDay);
        }

        ShowSelectedTime();
    }

    private void ShowSelectedTime()
    {
        if (_textBox is not null)
        {
            _textBox.Text = SelectedTime?.ToString("t", CultureInfo.CurrentCulture) ?? string.Empty;
        }
    }
}
