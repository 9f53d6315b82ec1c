namespace velneNex.Umbrella.Concurrency
{
	/// <summary>
	/// Gives the background scheduler of each scope (initialization, service requests, idle, …).
	/// </summary>
	public interface IBackgroundSchedulerProvider<TScope>
	{
		IPriorityScheduler Get(TScope scope);
	}
}
