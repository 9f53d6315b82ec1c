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
		public Certificate(IBuffer certBlob)
		{
			if (certBlob == null) throw new ArgumentNullException(nameof(certBlob));
			X509 = X509CertificateLoader.LoadCertificate(certBlob.ToArray());
		}

		internal Certificate(X509Certificate2 certificate)
		{
			X509 = certificate ?? throw new ArgumentNullException(nameof(certificate));
		}

		internal X509Certificate2 X509 { get; }

		public string Subject => X509.Subject;
		public string Issuer => X509.Issuer;
		public bool HasPrivateKey => X509.HasPrivateKey;
	}
}
