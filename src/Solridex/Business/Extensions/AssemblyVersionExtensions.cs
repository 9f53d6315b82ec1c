using System;
using System.Reflection;

namespace Solridex.Business.Extensions
{
	public static class AssemblyVersionExtensions
	{
		/// <summary>
		/// The assembly that declares the type.
		/// </summary>
		public static Assembly GetAssembly(this Type type)
		{
			return type.GetTypeInfo().Assembly;
		}

		/// <summary>
		/// The version of the assembly (0.0.0.0 when it has none).
		/// </summary>
		public static Version GetVersionNumber(this Assembly assembly)
		{
			return assembly.GetName().Version ?? new Version(0, 0, 0, 0);
		}
	}
}
