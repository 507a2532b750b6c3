/*
 * Turns a RegistrationInvitationMethod into its display text for a WPF binding, taking the
 * DoNotSend and Email texts from string resources; the conversion works in one direction only.
 */
using JaldaTra.Domain.Users;
using JaldaTra.Shared;
using System;
using System.Globalization;
using System.Windows.Data;

namespace dalbeNia.wpf.IxneZo.Users.Converters
{
    public class RegistrationMethodToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            RegistrationInvitationMethod registrationMethod;
            string result;


            // Non-enum input, including null, returns null instead of throwing.
            if (value is RegistrationInvitationMethod)
            {
                registrationMethod = (RegistrationInvitationMethod)value;

                switch (registrationMethod)
                {
                    case RegistrationInvitationMethod.DoNotSend:
                        result = UsersStrings.RegistrationInvitationMethodDoNotSend;
                        break;
                    case RegistrationInvitationMethod.Email:
                        result = SharedStrings.Email;
                        break;
                    // Any other enum value, such as an undefined integer cast to the enum, throws
                    // ArgumentException.
                    default:
                        throw new ArgumentException("Unknown RegistrationMethod");
                }
            }
            else
            {
                return null;
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Bindings that use this converter must stay one-way, because any write-back throws
            // here.
            throw new NotSupportedException();
        }
    }
}
