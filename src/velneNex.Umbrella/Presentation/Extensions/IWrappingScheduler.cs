using System.Reactive.Concurrency;

namespace velneNex.Umbrella.Presentation.Extensions {
  /// <summary>
  /// A scheduler that decorates another one; <see cref="Inner"/> gives the decorated scheduler so
  /// that a chain of wrappers can be unwrapped down to the scheduler doing the work.
  /// </summary>
  public interface IWrappingScheduler {
    /// <summary>
    /// The decorated scheduler.
    /// </summary>
    IScheduler Inner { get; }
  }
}
