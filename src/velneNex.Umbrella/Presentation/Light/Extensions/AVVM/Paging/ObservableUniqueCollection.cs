using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace velneNex.Umbrella.Presentation.Light.Extensions.AVVM.Paging {
  /// <summary>
  /// Keeps at most one item per equivalence class. Inserting an equivalent item either drops it or
  /// replaces the held one in place, so no duplicate is ever added.
  /// </summary>
  public sealed class ObservableUniqueCollection<T> : ObservableCollection<T> where T : class {
    private readonly IEqualityComparer<T> _equivalenceComparer;
    /// <summary>
    /// optional complementary comparer that tells if 2 items are different, but close enough not to callout index change
    /// </summary>
    private readonly IEqualityComparer<T> _similarityComparer;
    /// <summary>
    /// Maps each equivalence hash to the number of held items with that hash. A missing key lets
    /// lookups skip the linear scan.
    /// </summary>
    private readonly Dictionary<int, int> _hashCounter = new Dictionary<int, int>();

    /// <inheritdoc />
    public ObservableUniqueCollection(IEqualityComparer<T> equivalenceComparer, IEqualityComparer<T> similarityComparer = null) {
      _equivalenceComparer = equivalenceComparer;
      // With no similarity comparer, any equivalent item also counts as similar, so inserting one
      // is always dropped and never replaces the held item.
      _similarityComparer = similarityComparer ?? equivalenceComparer;
    }

    public bool ContainsEquivalent(T item) {
      var hash = _equivalenceComparer.GetHashCode(item);
      // The hash check only rejects quickly. Different items can share a hash, so the scan still
      // confirms equality.
      return _hashCounter.ContainsKey(hash) && this.Any(x => _equivalenceComparer.Equals(x, item));
    }

    public T FindEquivalent(T item) {
      var hash = _equivalenceComparer.GetHashCode(item);
      return _hashCounter.ContainsKey(hash) ? this.FirstOrDefault(x => _equivalenceComparer.Equals(x, item)) : null;
    }

    protected override void ClearItems() {
      base.ClearItems();
      _hashCounter.Clear();
    }

    protected override void InsertItem(int index, T item) {
      var hash = _equivalenceComparer.GetHashCode(item);
      var needsDecrement = _hashCounter.ContainsKey(hash);
      if (needsDecrement) {
        var oldItem = this.FirstOrDefault(x => _equivalenceComparer.Equals(x, item));
        if (oldItem != null) {
          // dirty hack but the contract here is wrong about the equlality overriden having to match for the comparers
          if (oldItem == item) return; // same reference -> not insert needed
          if (_similarityComparer.Equals(oldItem, item)) return; // items sufficiently similar so no update needed

          // The requested index is ignored, and the replacement takes the old item's position.
          var currentIndex = this.IndexOf(oldItem);
          this[currentIndex] = item; // call SetItem indirectly

          return; // no insert since the item was updated and index is the same
        }
      }
      base.InsertItem(index, item);
      // Reached with a known hash only when no held item is equivalent, meaning a hash collision,
      // so the count goes up.
      if (needsDecrement) _hashCounter[hash] += 1;
      else _hashCounter[hash] = 1;
    }

    protected override void RemoveItem(int index) {
      var item = this[index];
      base.RemoveItem(index);
      var hash = _equivalenceComparer.GetHashCode(item);
      DecrementHash(hash);
    }

    protected override void SetItem(int index, T item) {
      var previous = this[index];
      var prevHash = _equivalenceComparer.GetHashCode(previous);
      base.SetItem(index, item);
      var newHash = _equivalenceComparer.GetHashCode(item);
      // Equal hashes leave the counts untouched.
      if (newHash != prevHash) {
        DecrementHash(prevHash);
        IncrementHash(newHash);
      }
    }

    /// <summary>
    /// The hash must already be counted, or the indexer throws KeyNotFoundException.
    /// </summary>
    private void DecrementHash(int hash) {
      _hashCounter[hash] -= 1;
      if (_hashCounter[hash] < 1) _hashCounter.Remove(hash);
    }

    private void IncrementHash(int hash)
    {
        if (_hashCounter.ContainsKey(hash)) _hashCounter[hash] += 1;
        else _hashCounter[hash] = 1;
    }
  }
}
