/*
 * Contract whose one method, ShowAndWaitForExit, returns an IAsyncValue of Unit.
 */
using System.Reactive;
using velneNex.Umbrella.Patterns;

namespace velneNex.Umbrella.Views.Messaging
{
    public interface IAsyncMessaginServiceDisplayStrategy
    {
        IAsyncValue<Unit> ShowAndWaitForExit();
    }
}
