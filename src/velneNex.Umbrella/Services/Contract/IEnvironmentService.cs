/*
 * Asynchronous access to the OS version string and the processor architecture, which can also be
 * Unknown.
 */
namespace velneNex.Umbrella.Services.Contract
{

	public enum Platform
	{
		X86,
		X64,
		IA64,
		Arm,

		Unknown
	}

	public interface IEnvironmentService
	{
		IAsyncValue<string> OsVersion { get; }

		IAsyncValue<Platform> ProcessorArchitecture { get; }
	}
}
