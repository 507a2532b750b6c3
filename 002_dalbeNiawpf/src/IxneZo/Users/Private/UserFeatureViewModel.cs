/*
 * Holds a feature name and its access point names as plain settable properties, with no validation
 * or change notification.
 */
using System.Collections.Generic;
namespace dalbeNia.wpf.IxneZo.Users.Private;
public class UserFeatureViewModel
{
    private IEnumerable<string> accessPoints;
    private string name;
    public IEnumerable<string> AccessPoints
    {
        get => accessPoints;
        set => accessPoints = value;
    }
    public string Name
    {
        get => name;
        set => name = value;
    }
}
