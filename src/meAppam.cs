/// <summary>
/// A meSouthernProcessor with no behaviour of its own.
/// </summary>
public class meAppam : meSouthernProcessor
{
}
