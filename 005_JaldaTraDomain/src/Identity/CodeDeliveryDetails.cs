/*
 * Holds three strings (an attribute name, a delivery medium and a destination). The constructor
 * sets all three together, and each property setter can replace its value afterwards.
 */
namespace JaldaTra.Domain.Identity;

public class CodeDeliveryDetails
{
    private string _attributeName;

    private string _deliveryMedium;

    private string _destination;

    /// <summary>
    /// Stores the arguments exactly as given, with no null or format check, so any of the three may
    /// end up null.
    /// </summary>
    public CodeDeliveryDetails(string attributeName, string deliveryMedium, string destination)
    {
        _attributeName = attributeName;
        _deliveryMedium = deliveryMedium;
        _destination = destination;
    }

    public string AttributeName
    {
        get
        {
            return _attributeName;
        }
        set
        {
            _attributeName = value;
        }
    }

    public string DeliveryMedium
    {
        get
        {
            return _deliveryMedium;
        }
        set
        {
            _deliveryMedium = value;
        }
    }

    public string Destination
    {
        get
        {
            return _destination;
        }
        set
        {
            _destination = value;
        }
    }
}
