using System.Threading.Tasks;
using SysReactiveSubjects = System.Reactive.Subjects;
using SysReactiveConcurrency = System.Reactive.Concurrency;
using System.Threading;

namespace velneNex.Umbrella.Presentation.Services
{
	/// <summary>
	/// Service used to pick one or more media item.
	/// </summary>
	public interface IMediaPickerService
	{
		/// <summary>
		/// Pick one or more image file from SkyDrive or Camera roll
		/// Controller has the responsability to check if the device is capable.
		/// </summary>
		/// <param name="ct">Token used to cancel the operation.</param>
		/// <param name="multiSelect">If true, more than one image can be picked.</param>
		Task<IStreamProvider[]> GetFromCameraRoll(CancellationToken ct, bool multiSelect = false);

		/// <summary>
		/// Launches and retrieves a captured photo from the camera.
		/// Controller has the responsability to check if the device is capable.
		/// </summary>
		/// <returns>A captured photo from the camera.</returns>
		/// <param name="ct">Token used to cancel the operation.</param>
		Task<IStreamProvider> GetFromCamera(CancellationToken ct);
	}
}
