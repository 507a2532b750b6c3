/*
 * Pads text with width/2 spaces on each side and turns every '|' into a space, then appends one
 * '|'.
 */
using System;

#nullable disable

public class TextFormatter
{
    public static string Center(string text, int width)
    {
        int num = width / 2;
        text = text.PadLeft(text.Length + num);
        text = text.PadRight(text.Length + num);
        if (text.Contains("|"))
        {
            text = text.Replace('|', ' ');
            text += "|";
        }
        return text;
    }
}
