/*
 * Turns a numeric error code into display text. Bits 8–15 pick an eFobType, with D5i and D5R
 * folded into D5. Types 0 and 1 use the "virhe" fallback lookup. Other types get a resource string
 * keyed on the low byte, and AdminFobErr gets its formatted code instead, each prefixed with the
 * type name. GetErrorResult wraps the text so callers get an empty string instead of null.
 */
using System;
using System.Resources;

namespace Sydeto.P10if
{
    public class ErrorMessages
    {
        [NonSerialized]
        internal string lastError;

        public ErrorMessages()
        {
        }

        public static string GetErrorMessage(int code)
        {
            string text;
            string str;
            try
            {
                // Example: code 0x0312 gives type value 3 and, below, low byte 0x12, so the
                // resource key is "Error0x12".
                eFobType fobType = (eFobType)((code & 0xFF00) >> 8);
                if (fobType == eFobType.D5i || fobType == eFobType.D5R)
                {
                    fobType = eFobType.D5;
                }
                // Type values 0 and 1 carry no fob-specific text, so the whole code goes to
                // GetFallbackMessage.
                if ((int)fobType <= 1)
                {
                    text = GetFallbackMessage(code);
                }
                else
                {
                    if (fobType != eFobType.AdminFobErr)
                    {
                        str = string.Format("Error0x{0}", (code & 0xFF).ToString("x02"));
                        text = Sydeto.P10if.Properties.Resources.ResourceManager.GetString(str);
                    }
                    else
                    {
                        // Admin errors skip the resource lookup: the key itself, with all four hex
                        // digits (e.g. "Error0x0a05"), is the text.
                        str = string.Format("Error0x{0}", code.ToString("x04"));
                        text = str;
                    }
                    // If GetString returned null, concatenation still yields "TypeName:" with
                    // nothing after it.
                    text = fobType.ToString() + ":" + text;
                }
            }
            catch (MissingManifestResourceException)
            {
                // Without a resource manifest, the plain "virhe" lookup is tried instead.
                text = GetFallbackMessage(code);
            }
            catch (Exception ex)
            {
                ex.ToString();
                text = null;
            }
            return text;
        }

        public static string PassThrough(string value)
        {
            return value;
        }

        public static string GetFallbackMessage(int code)
        {
            string text;
            string str;
            try
            {
                // The key uses the decimal code, so 258 gives "virhe258".
                str = string.Format("virhe{0}", code);
                text = Sydeto.P10if.Properties.Resources.ResourceManager.GetString(str);
            }
            catch (MissingManifestResourceException ex)
            {
                _ = ex.Message;
                text = null;
            }
            catch (Exception ex2)
            {
                ex2.ToString();
                text = null;
            }
            return text;
        }

        public static ValueErrorScope<string> GetErrorResult(int code)
        {
            ValueErrorScope<string> result = new ValueErrorScope<string>();
            string str = GetErrorMessage(code);
            if (str == null)
            {
                str = GetErrorMessage(code);
            }
            if (str != null)
            {
                result.Value = str;
            }
            else
            {
                // Null becomes "", so Value is never null for callers.
                result.Value = "";
            }
            return result;
        }
    }
}
