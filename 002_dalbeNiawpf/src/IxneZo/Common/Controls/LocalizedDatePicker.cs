/*
 * A DatePicker that switches its display culture when the bindable CurrentLanguage changes. The
 * change callback maps the Language value to an XmlLanguage through CultureName, assigns it to the
 * control, then forces the date text and calendar to redraw by briefly changing a date property
 * and restoring it.
 */
using JaldaTra.Application.Common;
using dalbeNia.wpf.Common;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;


namespace dalbeNia.wpf.IxneZo.Common.Controls
{
    public class LocalizedDatePicker : DatePicker
    {
        public static readonly DependencyProperty CurrentLanguageProperty =
            DependencyProperty.Register(
                "CurrentLanguage",
                typeof(Language),
                typeof(LocalizedDatePicker),
                new PropertyMetadata(null, OnCurrentLanguageChanged));

        public Language CurrentLanguage
        {
            get => (Language)GetValue(CurrentLanguageProperty);
            set => SetValue(CurrentLanguageProperty, value);
        }

        private static void OnCurrentLanguageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not LocalizedDatePicker datePicker)
                return;

            // A null new value, such as when the binding is cleared, leaves the previous culture
            // in place.
            if (e.NewValue is not Language language)
                return;

            datePicker.Language = XmlLanguage.GetLanguage(language.CultureName());
            datePicker.RefreshDateDisplay();
        }

        private void RefreshDateDisplay()
        {
            // With no selection, DisplayDate is moved forward a day and back, because assigning
            // the same value would not raise a change and the calendar would keep its old
            // formatting.
            if (SelectedDate is null)
            {
                var displayDate = DisplayDate;
                DisplayDate = displayDate.AddDays(1);
                DisplayDate = displayDate;
                return;
            }

            // Pakotetaan arvon päivitys, vaikka päivämäärä näyttäisi samalta
            var selectedDate = SelectedDate;
            // Listeners on SelectedDate briefly see null before the original date is restored.
            SelectedDate = null;
            SelectedDate = selectedDate;
        }
    }
}
