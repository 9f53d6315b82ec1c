using System;
using System.Threading.Tasks;

namespace velneNex.Umbrella.Extensions
{
	/// <summary>
	/// Helpers on tasks.
	/// </summary>
	public static class TaskExtensions
	{
		/// <summary>
		/// Waits for the task and gives its result; a failure is thrown as is (not wrapped in an
		/// AggregateException). Blocking: only for callers that cannot be asynchronous.
		/// </summary>
		public static T GetSyncResult<T>(this Task<T> task)
		{
			if (task == null)
			{
				throw new ArgumentNullException(nameof(task));
			}

			return task.GetAwaiter().GetResult();
		}
	}
}
