/*
 * Turns an integer code into display text from the generated resource strings. Bits 8–15 select a
 * type, and two alias types are folded into one. Types up to 1 use an Error_ key built from the
 * whole code, one type prints the code in hex, and the rest look up a key built from the low byte.
 * TranslateCode parses a string first, while GetMessage passes an integer straight in.
 */
using System;
using System.Resources;
using Sydeto.P10if;
using JaldaTra.Domain.Common.Exceptions;

public class ResourceMessages : ErrorTranslator
{
    private const eFobType MergedFobType = (eFobType)38;
    private const eFobType AliasFobTypeA = (eFobType)40;
    private const eFobType AliasFobTypeB = (eFobType)43;
    private const eFobType NumericFobType = (eFobType)144;

    public string TranslateCode(string firmwareVersion)
    {
        // Non-numeric text is returned as is, and zero gives an empty string.
        if (!Int32.TryParse(firmwareVersion, out var value))
        {
            return firmwareVersion;
        }

        return value != 0
            ? GetFirmwareVersionInternal(value)
            : string.Empty;
    }

    public string GetMessage(int firmwareVersionResId)
    {
        return GetFirmwareVersionInternal(firmwareVersionResId);
    }

    private string GetFirmwareVersionInternal(int firmwareVersionResId)
    {
        string status;

        try
        {
            // For 0x2A05 this gives 0x2A, which then becomes the text's prefix.
            var texttype = (eFobType)((firmwareVersionResId & 0xff00) >> 8);

            if (texttype == AliasFobTypeA || texttype == AliasFobTypeB)
            {
                texttype = MergedFobType;
            }

            if ((int)texttype <= 1)
            {
                status = GetFallbackText(firmwareVersionResId);
            }
            else if (texttype == NumericFobType)
            {
                status = $"{texttype}.{firmwareVersionResId:X}";
            }
            else
            {
                // The key is the low byte in uppercase hex, so 0x2A05 gives _Fw5, and a missing
                // string leaves the key itself in the text.
                var stringKey = $"_Fw{(firmwareVersionResId & 0xff):X}";

                status = $"{texttype}.{ResourceStrings.ResourceManager.GetString(stringKey) ?? stringKey}";
            }
        }
        catch (MissingManifestResourceException)
        {
            // A missing resource set falls back to the Error_ lookup.
            status = GetFallbackText(firmwareVersionResId);
        }
        catch (Exception ex)
        {
            throw new ProgrammingException(ex.Message);
        }

        return status;
    }

    private static string GetFallbackText(int firmwareVersionResId)
    {
        try
        {
            var result = ResourceStrings.ResourceManager.GetString($"Error_{firmwareVersionResId}");

            return result ?? string.Empty;
        }
        catch (Exception ex)
        {
            throw new ProgrammingException(ex.Message);
        }
    }
}
