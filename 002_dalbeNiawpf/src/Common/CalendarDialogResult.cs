/*
 * Declares three named results, NoCalendars, UserCancelled and Ok, with the implicit values 0 to
 * 2.
 */
namespace dalbeNia.wpf.Common;

public enum CalendarDialogResult
{
    NoCalendars,
    UserCancelled,
    Ok
}
