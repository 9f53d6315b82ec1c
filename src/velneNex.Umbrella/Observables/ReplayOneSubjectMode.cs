namespace velneNex.Umbrella.Observables
{
	/// <summary>
	/// How a <see cref="ReplayOneSubject{T}"/> replays its value.
	/// </summary>
	public enum ReplayOneSubjectMode
	{
		/// <summary>
		/// Each new subscriber gets the latest value, then the values that follow, on the
		/// subject's scheduler.
		/// </summary>
		Default = 0,
	}
}
