using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Observables;
using Xunit;

namespace Solridex.Tests.Framework
{
	/// <summary>
	/// The one-value replay: a subject made without a scheduler starts with
	/// default(T), as the notifications list reads it (null before a page with notifications has
	/// been loaded).
	/// </summary>
	public class ReplayOneSubjectTests
	{
		[Fact]
		public async Task WithoutScheduler_FirstAsync_AnswersAtOnceWithDefault()
		{
			var subject = new ReplayOneSubject<string>();

			var first = subject.FirstAsync(CancellationToken.None);

			Assert.True(first.IsCompleted);
			Assert.Null(await first);
		}
	}
}
