/*
 * Describes a navigation target as a page name, an optional fragment and a string parameter map,
 * and converts it to and from a Uri. FromUri parses the query and fragment out of relative or
 * absolute URIs, AsUri hands the parts to NavigationHelper, and CompareWithoutFragment orders two
 * requests by page name, parameter count and then parameter values. A request can also carry one
 * attached object, which RetrieveEntity hands out once and then clears.
 */
namespace velneNex.Umbrella.Presentation.Navigation
{
  using velneNex.Umbrella.Extensions;
  using velneNex.Umbrella.Logging;
  using System;
  using System.Collections.Generic;
  using System.Linq;

  /// <summary>
  ///   A class that represents a a/sync navigation request
  /// </summary>
  public class NavigationRequest
  {
    private string _fragment;
    private readonly IDictionary<string, string> _parameters;

    /// <summary>
    /// Shared by every instance: when true, AsUri builds the Uri through the escaped helper instead
    /// of the plain one.
    /// </summary>
    public static bool UseWellEscapedParameters { get; set; }

    public NavigationRequest(string pageName, string fragment = null, params KeyValuePair<string, string>[] parameters)
    {
      this.PageName = pageName;
      this.Fragment = fragment;
      // The params array becomes a dictionary, so two parameters with the same key make
      // ToDictionary throw.
      _parameters = parameters.ToDictionary(p => p.Key, p => p.Value);
    }

    public event EventHandler FragmentChanged;

    public string PageName { get; private set; }

    public string Fragment
    {
      get { return _fragment; }
      private set
      {
        // FragmentChanged fires only on an actual change, so assigning the same string again
        // raises nothing.
        if (_fragment != value)
        {
          _fragment = value;
          FragmentChanged?.Invoke(this, EventArgs.Empty);
        }
      }
    }

    public IDictionary<string, string> Parameters
    {
      get { return _parameters; }
    }

    /// <summary>
    ///   Transform the navigation request into a navigation Uri
    /// </summary>
    public Uri AsUri()
    {
      var parameters = Parameters
        .Select(v => new Tuple<string, string> { T = v.Key, U = v.Value })
        .ToArray();

      if (UseWellEscapedParameters)
      {
        return NavigationHelper.GetEscapedNavigationUri(this.PageName, this.Fragment, parameters);
      }
      else
      {
      return NavigationHelper.GetNavigationUri(this.PageName, this.Fragment, parameters);
      }
    }

    /// <summary>
    ///   Transform a uri into a spa navigation request
    /// </summary>
    /// <param name="uri"> </param>
    public static NavigationRequest FromUri(string uri)
    {
      return FromUri(new Uri(uri, UriKind.Relative));
    }

    public static NavigationRequest FromUri(Uri uri)
    {
      var u = uri;
      if (!uri.IsAbsoluteUri)
      {
        u = new Uri("page:///" + uri.OriginalString, UriKind.Absolute);
      }

      // Splitting on '?' and '&' with empty entries dropped turns "?id=3&x" into id=3 and x; a key
      // without '=' gets an empty value, and keys and values are unescaped.
      var parameters = u.Query.Split(new[] { '?', '&' }, StringSplitOptions.RemoveEmptyEntries)
        .Select(p => p.Split(new[] { '=' }))
        .Select(p => new KeyValuePair<string, string>(
                       Uri.UnescapeDataString(p[0]),
                       p.Length > 1 ? Uri.UnescapeDataString(p[1]) : string.Empty))
        .ToArray();

      return new NavigationRequest(
        u.GetComponents(UriComponents.Path, UriFormat.SafeUnescaped),
        u.Fragment.Replace("#", ""),
        parameters);
    }

    /// <summary>
    /// Lazily yields the comparisons in priority order. Because CompareWithoutFragment stops at the
    /// first nonzero result, the indexer lookup for a key runs only after the ContainsKey check for
    /// that key has returned 0.
    /// </summary>
    private IEnumerable<Func<NavigationRequest, int>> GetCompareWithoutFragmentComparisons(NavigationRequest request)
    {
      yield return r => PageName.CompareTo(r.PageName);
      yield return r => Parameters.Count - r.Parameters.Count;

      foreach (var kv in request.Parameters)
      {
        // A key of the other request that is missing here sorts this request first.
        yield return r => Parameters.ContainsKey(kv.Key) ? 0 : -1;
        yield return r => Parameters[kv.Key].SafeCompareTo(kv.Value);
      }
    }

    public int CompareWithoutFragment(NavigationRequest request)
    {
      if (request == null)
      {
        return -1;
      }

      // When every comparison returns 0, FirstOrDefault yields 0, so equal page names and equal
      // parameter sets compare equal whatever the fragments are.
      return this
        .GetCompareWithoutFragmentComparisons(request)
        .Select(comparison => comparison(request))
        .FirstOrDefault(result => result != 0);
    }

    private object NavigationEntity;

    /// <summary>
    ///   Attach a ViewModel to this page
    /// </summary>
    /// <param name="entity"></param>
    public void SetEntity(object entity)
    {
      this.NavigationEntity = entity;
    }

    /// <summary>
    ///   Get the attached ViewModel (if any)
    /// </summary>
    public object GetEntity()
    {
      if (this.NavigationEntity == null)
      {
        return null;
      }
      else
      {
        return this.NavigationEntity;
      }
    }

    /// <summary>
    ///   Retrieve the attached ViewModel from this page
    /// </summary>
    public object RetrieveEntity()
    {
      // Returns the attached object and detaches it, so a second call returns null until SetEntity
      // is called again.
      var dataContext = this.GetEntity();
      this.SetEntity(null);
      return dataContext;
    }
  }
}
