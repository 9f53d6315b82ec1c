/*
 * Presents the last part of a chain as a read-only ICollection and IObservableVector. Reads, Count
 * and IndexOf go to the part, while mutations, Contains and the indexer setter throw
 * NotSupportedException. The part's change stream is raised again as VectorChanged from
 * construction until Dispose.
 */
namespace velneNex.Umbrella.Views.Behaviors.MultiSources
{
	using velneNex.Umbrella.Extensions;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reactive.Disposables;
	using System.Reactive.Linq;
	using System.Runtime.InteropServices.WindowsRuntime;
	using Windows.Foundation.Collections;
	using F = global::Umbrella.FriendlyAttribute;
	using O = global::Umbrella.ObfuscationAttribute;

	internal class PartToCollectionAdapter : ICollection<object>, IObservableVector<object>, IDisposable
	{
		private readonly ICollectionPart _source;
		private readonly IDisposable _subscription;

		/// <summary>
		/// Chains the given parts in order, starting from an empty part, and wraps the last one.
		/// </summary>
		public PartToCollectionAdapter(params ICollectionPart[] source) : this(
			source
				.Aggregate((ICollectionPart)new EmptyCollectionPart(), (previous, part) =>
				{
					part.Init(previous);
					return part;
				})
			)
		{
		}

		public PartToCollectionAdapter(ICollectionPart source)	
		{
			_source = source;

			// Subscribes at construction, so the part's changes are raised as VectorChanged once
			// handlers attach. An error is logged and ends the forwarding.
			_subscription = 
				_source
				.ObserveVectorChanged()
				.Do(args => VectorChanged?.Invoke(this, args))
				.Subscribe(_ => { }, e => this.Log().Error(e));
		}

		public IEnumerator<object> GetEnumerator()
		{
			return new Enumerator(this);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#region Add, Clear, Remove, Index

		public void Add(object item)
		{
			throw new NotSupportedException();
		}

		public void Clear()
		{
			throw new NotSupportedException();
		}

		public bool Remove(object item)
		{
			throw new NotSupportedException();
		}

		public void RemoveAt(int index)
		{
			throw new NotSupportedException();
		}

		public void Insert(int index, object item)
		{
			throw new NotSupportedException();
		}

		#endregion

		public bool Contains(object item)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Copies by index through the indexer, so the array needs room for Count items starting at
		/// arrayIndex.
		/// </summary>
		public void CopyTo(object[] array, int arrayIndex)
		{
			for (int i = 0; i < Count; i++)
			{
				array[arrayIndex + i] = this[i];
			}
		}

		public int Count => _source.Count;

		public bool IsReadOnly => true;

		public int IndexOf(object item) => _source.IndexOf(item);

		public object this[int index]
		{
			get { return _source.ElementAt(index); }
			set { throw new NotSupportedException(); }
		}


		public event VectorChangedEventHandler<object> VectorChanged;

		public void Dispose()
		{
			_subscription.Dispose();
		}

		/// <summary>
		/// Reads the adapter by index on every step rather than copying it. As a result, a change
		/// in Count during a loop changes where MoveNext stops.
		/// </summary>
		private class Enumerator : IEnumerator<object>
		{
			private readonly PartToCollectionAdapter _source;
			private int _index = -1;

			public Enumerator(PartToCollectionAdapter source)
			{
				_source = source;
			}

			public bool MoveNext() => ++_index < _source.Count;
			public void Reset() => _index = -1;

			public object Current => _source[_index];
			object IEnumerator.Current => Current;

			public void Dispose()
			{
			}
		}
	}
}
