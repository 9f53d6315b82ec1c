namespace velneNex.Umbrella.Presentation
{
	public enum PrerequisiteResult
	{
		Completed,
		Aborted,
	}
}
