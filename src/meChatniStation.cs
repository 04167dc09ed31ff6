/// <summary>
/// A meSupplements station with no behaviour of its own.
/// </summary>
public class meChatniStation : meSupplements
{
}
