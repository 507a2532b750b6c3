/*
 * Pairs an MfaMethod with a display label and an enabled flag. Both are computed again on each
 * read from the current MfaMethod, so setting it changes both.
 */
using JaldaTra.Application.Authentication;

namespace dalbeNia.wpf.IxneZo.Login
{
    public class MfaMethodValues
    {
        public MfaMethod MfaMethod { get; set; }
        public string DisplayName
        {
            get {  return GetMfaMethodDisplayName(MfaMethod); }
        }

        public bool IsEnabled
        {
            get
            {
                bool res = false;
                // Only Sms and TimeBasedOneTimePassword can be chosen; every other value, including one not defined
                // in the enum, leaves this false.
                switch (MfaMethod)
                {
                    case MfaMethod.Sms:
                        res = true;
                        break;
                    case MfaMethod.TimeBasedOneTimePassword:
                        res = true;
                        break;
                }
                return res;
            }
        }

        /// <summary>
        /// Maps Sms and TimeBasedOneTimePassword to their LoginStrings text. Any other value falls
        /// back to the enum's ToString, so an undefined value such as 7 shows as "7".
        /// </summary>
        private string GetMfaMethodDisplayName(MfaMethod mfa)
        {
            switch (mfa)
            {
                case MfaMethod.Sms:
                    return LoginStrings.SMS;
                case MfaMethod.TimeBasedOneTimePassword:
                    return LoginStrings.AuthenticationApp;
            }
            return MfaMethod.ToString();
        }
    }
}
