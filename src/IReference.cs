namespace meInterface
{
	/// <summary>Marks what a customer keeps a reference to: the location that seated it.</summary>
	public interface IReference
	{
	}
}
