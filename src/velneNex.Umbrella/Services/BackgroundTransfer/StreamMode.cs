namespace velneNex.Umbrella.Services.BackgroundTransfer
{
	/// <summary>
	/// How a stream provider opens its stream.
	/// </summary>
	public enum StreamMode
	{
		Read,
		Write,
		ReadWrite,
	}
}
