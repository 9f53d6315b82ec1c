using velneNex.Umbrella.Extensibility;

namespace velneNex.Umbrella.Diagnostics
{
	/// <summary>
	/// Configures the diagnostics of the application through extensions of its runtime.
	/// </summary>
	public interface IDiagnosticsConfiguration
	{
		IExtensions<IDiagnosticsRuntime> Extensions { get; }
	}
}
