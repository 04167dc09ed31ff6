/// <summary>
/// A southern processor that adds nothing of its own and behaves exactly as meSouthernProcessor.
/// </summary>
public class meIdli : meSouthernProcessor
{
}
