/// <summary>
/// Turns the error codes of the programming device into message texts; implemented by ResourceMessages.
/// </summary>
public interface ErrorTranslator
{
    string TranslateCode(string firmwareVersion);

    string GetMessage(int firmwareVersionResId);
}
