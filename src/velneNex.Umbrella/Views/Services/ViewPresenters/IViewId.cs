/*
 * Identifier with a string Value, comparable with other IViewIds for ordering.
 */
using System;

namespace velneNex.Umbrella.Views.Services.ViewPresenters
{
    public interface IViewId : IComparable<IViewId>
    {
        string Value { get; }
    }
}
