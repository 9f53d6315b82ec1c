/*
 * Adapts a WinRT DataPackage to IShareDataPackage by forwarding each setter either to the package
 * itself or to its Properties.
 */
using System;
using velneNex.Umbrella.Extensions;
using Windows.ApplicationModel.DataTransfer;
using Windows.Storage.Streams;

namespace velneNex.Umbrella.WinRT.Utilities.Services.Share
{
	internal class ShareDataPackage : IShareDataPackage
	{
		private DataPackage dataPackage;

		public ShareDataPackage(DataPackage dataPackage)
		{
			this.dataPackage = dataPackage;
		}
		#region Implementation of IShareDataPackage

		public void SetTitle(string title)
		{
			dataPackage.Properties.Title = title;
		}

		public void SetDescription(string description)
		{
			// When HasValue reports no value, the description already on the package stays as it
			// was.
			if (description.HasValue())
			{
				dataPackage.Properties.Description = description;
			}
		}

		public void SetText(string text)
		{
			dataPackage.SetText(text);
		}

		public void SetUri(Uri uri)
		{
			dataPackage.SetUri(uri);
		}

		public void SetWebLink(Uri uri)
		{
			dataPackage.SetWebLink(uri);
		}

		public void SetApplicationLink(Uri uri)
		{
			dataPackage.SetApplicationLink(uri);
		}

		public void SetThumbnail(RandomAccessStreamReference file)
		{
			dataPackage.Properties.Thumbnail = file;
		}

		public void SetImage(RandomAccessStreamReference file)
		{
			dataPackage.SetBitmap(file);
		}

		#endregion
	}
}
