using System;
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using velneNex.Umbrella.Extensions;
using System.Reactive;
using System.Reactive.Concurrency;
using Windows.UI.Notifications;
using Windows.Networking.BackgroundTransfer;
using velneNex.Umbrella.Utilities.Tiles;

namespace velneNex.Umbrella.WinRT.Utilities.Core.Tiles.Layouts.WinRTLayout
{
	/// <summary>
	/// This builds a badge notification from typed data. The data is supplied through Source and is
	/// then exposed as SourceValue.
	/// </summary>
	public interface IWinRTDataBadgeNotificationBuilder<TData> where TData : class
	{
		/// <summary>
		/// Gets the parent.
		/// </summary>
		IWinRTBadgeNotificationBuilder Parent { get; }

		/// <summary>
		/// Gets the type builder.
		/// </summary>
		ITileTypeBuilder TypeBuilder { get; }

		/// <summary>
		/// Gets the source async value for type definition.
		/// </summary>
		IAsyncValue<TData> SourceValue { get; }

		/// <summary>
		/// Sets the source async value for type definition.
		/// </summary>
		/// <param name="dataSource">sets the data source delegate.</param>
		IWinRTDataBadgeNotificationBuilder<TData> Source(Func<IAsyncValue<TData>> dataSource);
	}
}
