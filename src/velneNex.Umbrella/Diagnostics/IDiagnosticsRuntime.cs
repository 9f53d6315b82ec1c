namespace velneNex.Umbrella.Diagnostics
{
	/// <summary>
	/// The diagnostics runtime of the application, the target of diagnostics extensions.
	/// </summary>
	public interface IDiagnosticsRuntime
	{
	}
}
