// Part of the stand-in for the Windows Runtime.
namespace Windows.Graphics.Imaging
{
	public enum ColorManagementMode
	{
		DoNotColorManage = 0,
		ColorManageToSRgb = 1,
	}
}
