// Part of the stand-in for the Windows Runtime.
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Security.Cryptography.X509Certificates;
using Windows.Storage.Streams;

namespace Windows.Security.Cryptography.Certificates
{
	/// <summary>An X.509 certificate, over .NET's <see cref="X509Certificate2"/>.</summary>
	public sealed class Certificate
	{
		private Certificate()
		{
		}

		internal X509Certificate2 X509 { get; }

		public string Subject => X509.Subject;
	}
}
