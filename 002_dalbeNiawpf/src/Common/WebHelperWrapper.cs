/*
 * Instance wrapper behind IWebHelperWrapper that forwards new-window URL opening to the static
 * WebHelper.
 */
namespace dalbeNia.wpf.Common;

public class WebHelperWrapper : IWebHelperWrapper
{
    public void OpenUrlInNewWindow(string url)
    {
        WebHelper.OpenUrlInNewWindow(url);
    }
}
