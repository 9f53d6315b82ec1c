using System;
using System.Collections.Generic;
using velneNex.Umbrella.Collections;

namespace velneNex.Umbrella.Builder
{
	/// <summary>
	/// Keeps the build steps of a builder, and the sub-builders attached to owners.
	/// </summary>
	public class BuilderContext
	{
		private static readonly WeakAttachedDictionary<object, string> _builders = new WeakAttachedDictionary<object, string>();

		private readonly List<Action> _dependencies = new List<Action>();

		/// <summary>
		/// Starts the context of a builder that has an owner.
		/// </summary>
		public static BuilderContext<TOwner> Create<TOwner>(TOwner owner)
		{
			return new BuilderContext<TOwner>(owner);
		}

		/// <summary>
		/// Returns the sub-builder attached to the owner under the key; the first call creates it
		/// with the factory (which registers its build with the owner as it needs), later calls
		/// return that same instance. The owner is not kept alive by this.
		/// </summary>
		public static TBuilder GetOrCreateBuilder<TBuilder>(object owner, string key, Func<TBuilder> factory)
		{
			if (owner == null)
			{
				throw new ArgumentNullException(nameof(owner));
			}

			return _builders.GetValue(owner, key, factory);
		}

		/// <summary>
		/// Appends a step to run when the dependencies are built.
		/// </summary>
		public void AppendBuildDependency(Action action)
		{
			if (action == null)
			{
				throw new ArgumentNullException(nameof(action));
			}

			lock (_dependencies)
			{
				_dependencies.Add(action);
			}
		}

		/// <summary>
		/// Runs the appended steps in order, once each; steps appended while building run too.
		/// </summary>
		public void BuildDependencies()
		{
			while (true)
			{
				Action[] pending;
				lock (_dependencies)
				{
					if (_dependencies.Count == 0)
					{
						return;
					}

					pending = _dependencies.ToArray();
					_dependencies.Clear();
				}

				foreach (var action in pending)
				{
					action();
				}
			}
		}
	}
}
