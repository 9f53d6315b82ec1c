/*
 * A named list of AsyncValueDataState values, usable as a collection property type.
 */
using velneNex.Umbrella.Presentation.Light.Extensions;
using System.Collections.Generic;

namespace velneNex.Umbrella.Views.Behaviors
{
  public class AsyncValueDataStateCollection : List<AsyncValueDataState>
  {
  }
}
