/*
 * Defines a read-only field contract that pushes its values, reference and contextual command to
 * subscribers as observable streams.
 */
using System;
using System.Windows.Input;

namespace velneNex.Umbrella.Presentation.StructuredContent.Fields
{
    /// <summary>
    /// Represents a field
    /// </summary>
    public interface IContentReadableField : IContentFieldBase
    {
        /// <summary>
        /// Values
        /// </summary>
        IObservable<object> Values { get; }

        IObservable<object> AllValues { get; }


		IObservable<object> Reference { get; }

        /// <summary>
        /// A plain property rather than an observable, so subscribers get no notice if it changes.
        /// </summary>
        Type Type { get; }

        IObservable<ICommand> ContextualCommand { get; }
    }
}
