/*
 * Runs StorageDataPersister<string[]> against a real temporary folder. Each test instance gets its
 * own folder, created in the constructor and deleted in Dispose. Tests often use several
 * persisters over the same "RecentSearches" file, so anything seen across instances went through
 * the disk. The tests cover loading a missing or empty file, replacing by Save, and Update writing
 * only after context.Commit. They also cover retries of a throwing updater and of a failing read
 * (three attempts each) and repeated Remove. FailingSerializer wraps the JSON serializer so that
 * its first reads throw.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApplicationFramework.Serialization;
using velneNex.Umbrella.Patterns.Persistence;
using velneNex.Umbrella.Patterns.Serialization;
using Windows.Storage;
using Xunit;

namespace Solridex.Tests.Framework
{
	/// <summary>
	/// The file persister (004) behind the recent searches and the transfer queue, as the program
	/// registers it: string arrays through the "JsonSerializer", in a folder of its own.
	/// </summary>
	public sealed class StorageDataPersisterTests : IDisposable
	{
		/// <summary>
		/// The "N" format gives 32 hex digits without hyphens. xUnit makes a new class instance per
		/// test, so each test gets its own folder.
		/// </summary>
		private readonly string _folder = Path.Combine(Path.GetTempPath(), "Solridex.Tests.Persister." + Guid.NewGuid().ToString("N"));

		public StorageDataPersisterTests()
		{
			Directory.CreateDirectory(_folder);
		}

		public void Dispose()
		{
			// A recursive delete is needed because the folder may still hold the file.
			Directory.Delete(_folder, true);
		}

		private string FilePath => Path.Combine(_folder, "RecentSearches");

		/// <summary>
		/// The optional serializer lets a test inject FailingSerializer. The folder is looked up
		/// again from its path on each request.
		/// </summary>
		private StorageDataPersister<string[]> Persister(ISerializer serializer = null) =>
			new StorageDataPersister<string[]>(
				serializer ?? new JSonSerializer(),
				"RecentSearches",
				async ct => await StorageFolder.GetFolderFromPathAsync(_folder));

		[Fact]
		public async Task Load_MissingOrEmptyFile_GivesNullWithoutCreatingIt()
		{
			// A missing file loads as null and is not created by the read.
			Assert.Null(await Persister().Load(CancellationToken.None));
			Assert.False(File.Exists(FilePath));

			// An empty file also loads as null instead of failing to parse.
			File.WriteAllText(FilePath, "");
			Assert.Null(await Persister().Load(CancellationToken.None));
		}

		[Fact]
		public async Task Save_ReplacesTheFile_AndAnotherInstanceLoadsIt()
		{
			await Persister().Save(CancellationToken.None, new[] { "a long first search term", "another one" });
			// The second, shorter array fully replaces the first, and a fresh instance reads it
			// back.
			await Persister().Save(CancellationToken.None, new[] { "dragons" });

			Assert.Equal(new[] { "dragons" }, await Persister().Load(CancellationToken.None));
		}

		[Fact]
		public async Task Update_NotCommitted_KeepsTheFile()
		{
			var persister = Persister();
			await persister.Save(CancellationToken.None, new[] { "kept" });

			// The updater never calls Commit, so its result is ignored and the old stored value is
			// returned.
			var result = await persister.Update(CancellationToken.None, (string[] old, DataPersisterTransactionContext context) => new[] { "dropped" });

			Assert.Equal(new[] { "kept" }, result);
			Assert.Equal(new[] { "kept" }, await persister.Load(CancellationToken.None));
		}

		[Fact]
		public async Task Update_Committed_WritesShorterContentWithoutAStaleTail()
		{
			var persister = Persister();
			// The long first content makes any leftover bytes after the shorter rewrite break the
			// JSON or show up in the result.
			await persister.Save(CancellationToken.None, new[] { "first search term", "second search term" });

			await persister.Update(CancellationToken.None, (string[] old, DataPersisterTransactionContext context) =>
			{
				context.Commit();
				// old[1].Substring(0, 6) is "second".
				return new[] { old[1].Substring(0, 6) };
			});

			Assert.Equal(new[] { "second" }, await persister.Load(CancellationToken.None));
		}

		[Fact]
		public async Task Update_ThatThrows_IsRetriedThenFails_AndLeavesTheStoredValue()
		{
			await Persister().Save(CancellationToken.None, new[] { "kept" });
			var calls = 0;

			await Assert.ThrowsAsync<InvalidOperationException>(() => Persister().Update(CancellationToken.None, (string[] old, DataPersisterTransactionContext context) =>
			{
				calls++;
				context.Commit();
				throw new InvalidOperationException("updater failed");
			}));

			// The updater runs three times before its exception comes out.
			Assert.Equal(3, calls);
			Assert.Equal(new[] { "kept" }, await Persister().Load(CancellationToken.None));
			// After the failures, a committed update still sees the kept value and appends to it.
			await Persister().Update(CancellationToken.None, (string[] old, DataPersisterTransactionContext context) =>
			{
				context.Commit();
				return old.Concat(new[] { "added" }).ToArray();
			});
			Assert.Equal(new[] { "kept", "added" }, await Persister().Load(CancellationToken.None));
		}

		[Fact]
		public async Task AsyncUpdate_OnAMissingFile_StartsFromNull()
		{
			var persister = Persister();
			// seen starts non-null, so the later null check proves the updater was called with
			// null.
			string[] seen = { "not called" };

			await persister.Update(CancellationToken.None, async (CancellationToken ct, string[] old, DataPersisterTransactionContext context) =>
			{
				seen = old;
				// Yielding makes the updater finish asynchronously before it commits.
				await Task.Yield();
				context.Commit();
				return new[] { "new" };
			});

			Assert.Null(seen);
			Assert.Equal(new[] { "new" }, await persister.Load(CancellationToken.None));
		}

		[Fact]
		public async Task Remove_DeletesTheFile_AndMayBeRepeated()
		{
			var persister = Persister();
			await persister.Save(CancellationToken.None, new[] { "x" });

			await persister.Remove(CancellationToken.None);
			// Removing a file that is already gone must not throw.
			await persister.Remove(CancellationToken.None);

			Assert.False(File.Exists(FilePath));
			Assert.Null(await persister.Load(CancellationToken.None));
		}

		[Theory]
		[InlineData(2, true)]
		[InlineData(3, false)]
		public async Task Load_RetriesAFailingReadUpToThreeTimes(int failures, bool loads)
		{
			await Persister().Save(CancellationToken.None, new[] { "x" });
			var serializer = new FailingSerializer(failures);

			if (loads)
			{
				Assert.Equal(new[] { "x" }, await Persister(serializer).Load(CancellationToken.None));
			}
			else
			{
				await Assert.ThrowsAsync<IOException>(() => Persister(serializer).Load(CancellationToken.None));
			}

			// Three attempts at most. With 2 failures, calls 1 and 2 throw and call 3 loads, so 3
			// calls. With 3 failures, all three throw, so still 3 calls. Math.Min(failures + 1, 3)
			// gives 3 in both cases.
			Assert.Equal(Math.Min(failures + 1, 3), serializer.Calls);
		}

		private sealed class FailingSerializer : ISerializer
		{
			private readonly ISerializer _inner = new JSonSerializer();
			private int _failures;

			public FailingSerializer(int failures)
			{
				_failures = failures;
			}

			public int Calls { get; private set; }

			public T Deserialize<T>(Stream stream)
			{
				Calls++;
				// The post-decrement comparison throws exactly as many times as the count passed
				// in.
				if (_failures-- > 0)
				{
					throw new IOException("disk busy");
				}

				return _inner.Deserialize<T>(stream);
			}

			/// <summary>
			/// Writes go straight to the inner serializer and are not counted.
			/// </summary>
			public Stream Serialize<T>(T instance) => _inner.Serialize(instance);
		}
	}
}
