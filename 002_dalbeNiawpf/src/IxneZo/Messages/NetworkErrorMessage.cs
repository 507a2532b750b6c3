/*
 * Every instance reports the same text, because Message reads CommonStrings.NetworkError on each
 * access and the class takes no arguments.
 */
using dalbeNia.wpf.IxneZo.Common;

namespace dalbeNia.wpf.IxneZo.Messages;

public class NetworkErrorMessage
{
    public string Message => CommonStrings.NetworkError;
}
