using System;
using System.Linq.Expressions;

namespace velneNex.Umbrella.Validation
{
	/// <summary>
	/// Argument checks on a value, reached through <c>value.Validation()</c>. Each check returns the
	/// value, so that <c>_field = arg.Validation().NotNull(nameof(arg))</c> checks and assigns.
	/// </summary>
	public class ValidationExtensionPoint<T>
	{
		public ValidationExtensionPoint(T value)
		{
			ExtendedValue = value;
		}

		/// <summary>
		/// The value being checked.
		/// </summary>
		public T ExtendedValue { get; private set; }

		/// <summary>
		/// Throws an <see cref="ArgumentNullException"/> naming the argument when the value is null.
		/// </summary>
		public T NotNull(string name)
		{
			if (ExtendedValue == null)
			{
				throw new ArgumentNullException(name);
			}

			return ExtendedValue;
		}

		/// <summary>
		/// Throws an <see cref="ArgumentNullException"/> when the value is null, naming the argument
		/// that the expression reads (as in <c>() => arg</c>).
		/// </summary>
		public T NotNull(Expression<Func<T>> argument)
		{
			if (ExtendedValue == null)
			{
				throw new ArgumentNullException(GetName(argument));
			}

			return ExtendedValue;
		}

		/// <summary>
		/// Throws an <see cref="ArgumentException"/> with the message when the predicate does not
		/// hold for the value.
		/// </summary>
		public T IsTrue(Func<T, bool> predicate, string name, string message)
		{
			if (!predicate(ExtendedValue))
			{
				throw new ArgumentException(message, name);
			}

			return ExtendedValue;
		}

		private static string GetName(Expression<Func<T>> argument)
		{
			var body = argument?.Body;

			if (body is UnaryExpression unary)
			{
				body = unary.Operand;
			}

			return (body as MemberExpression)?.Member.Name ?? body?.ToString();
		}
	}
}
