/// <summary>
/// Hidden constants stay hidden: this hands back its argument and decodes nothing.
/// </summary>
internal static class Obfuscator
{
    public static string DecodeObfuscatedConstant(string value) => value;
}
