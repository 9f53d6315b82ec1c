/*
 * An activity's completion: a finished flag, stop and complete callback registrations returned as
 * disposables, and an awaitable result.
 */
using System;
using System.Reactive.Disposables;
using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella.Presentation.Activities
{
	public interface ICompletion
	{
		bool IsFinished { get; }

		IDisposable RegisterStopCallback(ActionAsync callback);

		IDisposable RegisterCompleteCallback(ActionAsync<object> callback);

		Task<object> GetResult(CancellationToken ct);
	}
}
