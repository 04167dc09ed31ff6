/// <summary>
/// An appliance group that adds nothing to its base class.
/// </summary>
public class meTawaStation : meApplianceGroup
{
}
