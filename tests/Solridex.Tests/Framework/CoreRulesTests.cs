using System;
using System.Collections.Generic;
using System.Reactive.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Observables;
using velneNex.Umbrella.Services.Pickers;
using WinRTPickers = velneNex.Umbrella.WinRT.Utilities.Services.Pickers;
using static velneNex.Umbrella.WinRT.Utilities.Services.Pickers.FileTypeExtensions;
using Xunit;

namespace Solridex.Tests.Framework
{
	/// <summary>
	/// Rules of the framework's core that every service and view model rests on: the one-value
	/// replay that holds the current user, settings and query states, the argument checks, and
	/// the file types that pickers accept.
	/// </summary>
	public class CoreRulesTests
	{
		[Fact]
		public void ReplayOneSubject_gives_each_new_subscriber_the_latest_value_then_what_follows()
		{
			var subject = new ReplayOneSubject<string>(Scheduler.Immediate);
			var early = new List<string>();
			subject.Subscribe(early.Add, _ => { });

			subject.OnNext("signed-out");
			subject.OnNext("alice");

			var late = new List<string>();
			subject.Subscribe(late.Add, _ => { });
			subject.OnNext("ben");

			Assert.Equal(new[] { "signed-out", "alice", "ben" }, early);
			Assert.Equal(new[] { "alice", "ben" }, late);

			// After an error, a new subscriber still gets the last value, then the error; nothing
			// pushed after the error reaches anyone.
			var error = new InvalidOperationException("offline");
			subject.OnError(error);
			subject.OnNext("ignored");
			var afterError = new List<string>();
			Exception received = null;
			subject.Subscribe(afterError.Add, e => received = e);

			Assert.Equal(new[] { "ben" }, afterError);
			Assert.Same(error, received);
			Assert.DoesNotContain("ignored", early);
		}

		[Fact]
		public void FileType_All_takes_every_file()
		{
			Assert.True(FileType.All.IsOfType("cover.png"));
			Assert.True(FileType.All.IsOfType("notes"));
			Assert.True(WinRTPickers.FileType.All.IsOfType("cover.png"));
			Assert.True(WinRTPickers.FileType.All.IsOfType("notes"));
		}

		[Fact]
		public void Validation_passes_the_value_through_and_names_the_argument_it_refuses()
		{
			var service = new object();
			Assert.Same(service, service.Validation().NotNull(nameof(service)));

			object repository = null;
			var byName = Assert.Throws<ArgumentNullException>(() => repository.Validation().NotNull("repository"));
			Assert.Equal("repository", byName.ParamName);

			var byExpression = Assert.Throws<ArgumentNullException>(() => repository.Validation().NotNull(() => repository));
			Assert.Equal("repository", byExpression.ParamName);

			var pageSize = 0;
			var rule = Assert.Throws<ArgumentException>(() => pageSize.Validation().IsTrue(p => p > 0, nameof(pageSize), "The page size must be positive."));
			Assert.Equal(nameof(pageSize), rule.ParamName);
			Assert.StartsWith("The page size must be positive.", rule.Message);
		}
	}
}
