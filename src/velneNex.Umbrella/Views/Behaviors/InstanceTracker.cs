/*
 * Provides an attached Track property; each change of its value passes the element and its string
 * to MemoryDiagnostics.InstanceTracker, if one is set.
 */
using System;
using velneNex.Umbrella.Diagnostics;
using Windows.UI.Xaml;

namespace velneNex.Umbrella.Views.Behaviors
{
  public static class InstanceTracker
  {
    public static readonly DependencyProperty TrackProperty = DependencyProperty.RegisterAttached(
      "Track",
      typeof(string),
      typeof(MemoryDiagnostics),
      new PropertyMetadata(default(string), PropertyChangedCallback));

    private static void PropertyChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
    {
      if (MemoryDiagnostics.InstanceTracker != null)
      {
        // A null or non-string value is passed as String.Empty, so clearing the property still
        // reports the element with an empty tag.
        MemoryDiagnostics.InstanceTracker.TrackInstance(dependencyObject, dependencyPropertyChangedEventArgs.NewValue as string ?? String.Empty);
      }
    }

    public static void SetTrack(DependencyObject element, string value)
    {
      element.SetValue(TrackProperty, value);
    }

    public static string GetTrack(DependencyObject element)
    {
      return (string)element.GetValue(TrackProperty);
    }
  }
}
