// Part of the stand-in for the Windows Runtime.
namespace Windows.Security.Cryptography.Certificates
{
	/// <summary>Why a server certificate chain failed validation.</summary>
	public enum ChainValidationResult
	{
		Success = 0,
		Untrusted = 1,
		Revoked = 2,
		Expired = 3,
		IncompleteChain = 4,
		InvalidSignature = 5,
		WrongUsage = 6,
		InvalidName = 7,
		InvalidCertificateAuthorityPolicy = 8,
		BasicConstraintsError = 9,
		UnknownCriticalExtension = 10,
		RevocationInformationMissing = 11,
		RevocationFailure = 12,
		OtherErrors = 13,
	}
}
