// Part of the stand-in for the Windows Runtime.
namespace Windows.Security.Authentication.Web
{
	public enum WebAuthenticationStatus
	{
		Success = 0,
		UserCancel = 1,
		ErrorHttp = 2,
	}
}
