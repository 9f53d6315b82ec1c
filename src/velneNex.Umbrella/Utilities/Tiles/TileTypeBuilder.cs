/*
 * Collects named property factories for one tile type and id, then turns them into an
 * AsyncTileDefinition. Each property is stored as a function returning an IAsyncValue, so values
 * are produced only when that function is invoked, not when the property is added. The extension
 * methods wrap constants, functions and image URIs into that shape. The image variants check the
 * parent builder's ImageDownloader at evaluation time and yield the downloaded URI when one is
 * configured.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using velneNex.Umbrella.Concurrency;

namespace velneNex.Umbrella.Utilities.Tiles
{
	internal class TileTypeBuilder : ITileTypeBuilder
	{
		public TileTypeBuilder(ITileServiceBuilder parent, string tileType, string tileId, TileBuildingMode mode)
		{
			Parent = parent;
			TileType = tileType;
			TileId = tileId;
			Mode = mode;
		}

	    internal AsyncTileDefinition Build()
	    {
            // ToArray snapshots the properties, so properties added after Build do not appear in
            // the returned definition.
            return new AsyncTileDefinition(new TileInstance(TileType, TileId), _properties.ToArray());
        }

        public string TileType { get; private set; }

		private Dictionary<string, Func<IAsyncValue<object>>> _properties = new Dictionary<string, Func<IAsyncValue<object>>>();

		public void AddProperty(string name, Func<IAsyncValue<object>> value)
		{
			// The indexer overwrites, so adding the same name twice keeps only the last factory.
			_properties[name] = value;
		}

		public string TileId { get; private set; }
		public TileBuildingMode Mode { get; private set; }
		public ITileServiceBuilder Parent { get; set; }
	}

	public static class TileTypeBuilderExtensions
	{
		public static ITileTypeBuilder Property(this ITileTypeBuilder builder, string name, Func<IAsyncValue<object>> value)
		{
			builder.AddProperty(name, value);

			return builder;
		}

		public static void AddProperty(this ITileTypeBuilder builder, string name, object value)
		{
			// The value is captured once, and the same object is returned on every evaluation.
			builder.AddProperty(name, () => AsyncValue.Return(value, Schedulers.Default));
		}

		public static void AddProperty<T>(this ITileTypeBuilder builder, string name, Func<T> value)
		{
			// value() runs on each evaluation, so the property reflects the function's current
			// result, boxed to object.
			builder.AddProperty(name, () => AsyncValue.Return((object) value(), Schedulers.Default));
		}

		public static void AddImageProperty(this ITileTypeBuilder builder, string name, Uri value)
		{
			builder.Property(name, () =>
			{
				// The downloader is checked when the factory runs, not when the property is added.
				if(builder.Parent.ImageDownloader != null)
				{
					return builder.Parent.ImageDownloader.DownloadTileImage(builder.TileType, builder.TileId, name, value)
						.Select(uri => (object) uri);
				}
				else
				{
					return AsyncValue.Return((object) value, Schedulers.Default);
				}
			});
		}

		public static void AddImageProperty(this ITileTypeBuilder builder, string name, Func<Uri> value)
		{
			builder.Property(name, () =>
			{
				if (builder.Parent.ImageDownloader != null)
				{
					return builder.Parent.ImageDownloader.DownloadTileImage(builder.TileType, builder.TileId, name, value())
						.Select(uri => (object)uri);
				}
				else
				{
					return AsyncValue.Return((object)value(), Schedulers.Default);
				}
			});
		}

		public static void AddImageProperty(this ITileTypeBuilder builder, string name, Func<IAsyncValue<Uri>> value)
		{
			// Here the URI itself arrives asynchronously, and the download starts only after
			// value() has produced it.
			builder.Property(name, () => value().SelectValue<Uri, object>(uri =>
			{
				if (builder.Parent.ImageDownloader != null)
				{
					return builder.Parent.ImageDownloader.DownloadTileImage(builder.TileType, builder.TileId, name, uri)
						.Select(downloadedUri => (object)downloadedUri);
				}
				else
				{
					return value()
						.Select(u => (object)u);
				}
			}));
		}
	}
}
