using Xunit;

// The framework keeps process-wide switches (the HTTP stack, the cache's empty-read rule, the
// service locator) that the tests set; running the classes one after the other keeps them apart.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Solridex.Tests.Framework
{
	/// <summary>
	/// The tests that talk to the story-server stand-in share one server for the run, and the
	/// tests that go through the program's screens share one running program (the host is one a
	/// process).
	/// </summary>
	[CollectionDefinition(Name)]
	public class ServerCollection : ICollectionFixture<StoryHubServer>, ICollectionFixture<Start.RunningProgram>
	{
		public const string Name = "StoryHub server";
	}
}
