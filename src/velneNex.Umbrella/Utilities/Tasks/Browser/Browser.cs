/*
 * Opens a URI with the Windows launcher, running the launch through the dispatcher scheduler, and
 * returns whether the launch succeeded.
 */
using System;
using System.Reactive.Concurrency;
using System.Threading;
using System.Threading.Tasks;
using Windows.System;

namespace velneNex.Umbrella.Utilities.Tasks.Browser
{
	public class Browser : IBrowser
	{
	    private IScheduler _dispatcher;

	    public Browser(IScheduler dispatcher)
	    {
	        _dispatcher = dispatcher;
	    }

		public async Task<bool> NavigateToAsync(CancellationToken ct, Uri uri, DesiredViewSize remainingView = DesiredViewSize.NotSet, DesiredViewPosition preferedPlacement = DesiredViewPosition.NoPreference)
		{
            bool isSuccess;

		    // When both optional arguments keep their defaults, the plain launch is used;
		    // otherwise LauncherOptions are built and the preferred placement is converted through
		    // ToSystem.
		    if (remainingView == DesiredViewSize.NotSet && preferedPlacement == DesiredViewPosition.NoPreference)
		    {
		        // The caller's token goes to the dispatcher run, and the launcher's boolean result
		        // is passed back unchanged.
		        isSuccess = await _dispatcher.Run(async (innerCt) => await Launcher.LaunchUriAsync(uri), ct);
		    }
		    else
		    {
		        var opts = new LauncherOptions();
		        opts.UI.PreferredPlacement = preferedPlacement.ToSystem();

                isSuccess = await _dispatcher.Run(async (innerCt) => await Launcher.LaunchUriAsync(uri, opts), ct);
		    }

			return isSuccess;
		}
	}
}
