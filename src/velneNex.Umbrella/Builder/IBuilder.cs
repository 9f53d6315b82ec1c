using System;

namespace velneNex.Umbrella.Builder
{
	/// <summary>
	/// A fluent builder: configuration calls append build steps, which run when the builder is
	/// built.
	/// </summary>
	public interface IBuilder
	{
		/// <summary>
		/// Appends a step to run at build time.
		/// </summary>
		void AppendBuild(Action action);

		/// <summary>
		/// Runs the build steps.
		/// </summary>
		void Build();
	}
}
