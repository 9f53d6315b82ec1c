using System.Collections.ObjectModel;

namespace velneNex.Umbrella.Presentation.Light.Extensions.AVVM.Grouping {
  /// <summary>
  /// A group of items for grouped lists: its key and its items, which views bind to through the
  /// "Items" path.
  /// </summary>
  public class BindableGroup<TKey, TItem> {
    public BindableGroup(TKey key, ObservableCollection<TItem> items) {
      Key = key;
      Items = items;
    }

    public TKey Key { get; }

    public ObservableCollection<TItem> Items { get; }

    public override string ToString() => Key?.ToString() ?? string.Empty;
  }
}
