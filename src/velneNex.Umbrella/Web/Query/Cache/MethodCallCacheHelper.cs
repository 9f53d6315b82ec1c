/*
 * Wraps an async function that takes a cancellation token and up to four arguments in a delegate
 * of the same shape, built by the object MethodCallCache.GetInstance returns for a given owner.
 * Each overload only forwards the function, the optional default-value factory and the caller's
 * member name, file path and line number. It does no other work itself.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Threading;

namespace velneNex.Umbrella.Web.Query.Cache
{
    public class MethodCallCacheHelper
    {
        /// <summary>
        /// The compiler fills the caller-info parameters with the calling member, source file and
        /// line when they are left out, so callers normally pass only function, owner and,
        /// optionally, defaultValue. Passing them explicitly changes the call site reported to
        /// MethodCallCache. defaultValue stays null unless it is given.
        /// </summary>
        public static Func<CancellationToken, Task<TResult>> Create<TResult>(
            Func<CancellationToken, Task<TResult>> function,
            object owner,
            Func<TResult> defaultValue = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            return MethodCallCache.GetInstance(owner)
                .Create(function, memberName, sourceFilePath, sourceLineNumber, defaultValue);
        }

        /// <summary>
        /// Forwards in the same way as the zero-argument overload, and the returned delegate takes
        /// the token first, then the single argument.
        /// </summary>
        public static Func<CancellationToken, TParam, Task<TResult>> Create<TResult, TParam>(
            Func<CancellationToken, TParam, Task<TResult>> function,
            object owner,
            Func<TResult> defaultValue = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            return MethodCallCache.GetInstance(owner)
                .Create(function, memberName, sourceFilePath, sourceLineNumber, defaultValue);
        }

        /// <summary>
        /// The token comes first, then TParam1 and TParam2 in that order.
        /// </summary>
        public static Func<CancellationToken, TParam1, TParam2, Task<TResult>> Create<TResult, TParam1, TParam2>(
            Func<CancellationToken, TParam1, TParam2, Task<TResult>> function,
            object owner,
            Func<TResult> defaultValue = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            return MethodCallCache.GetInstance(owner)
                .Create(function, memberName, sourceFilePath, sourceLineNumber, defaultValue);
        }

        public static Func<CancellationToken, TParam1, TParam2, TParam3, Task<TResult>> Create<TResult, TParam1, TParam2, TParam3>(
            Func<CancellationToken, TParam1, TParam2, TParam3, Task<TResult>> function,
            object owner,
            Func<TResult> defaultValue = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            return MethodCallCache.GetInstance(owner)
                .Create(function, memberName, sourceFilePath, sourceLineNumber, defaultValue);
        }

        /// <summary>
        /// This is the largest arity offered, and functions with more arguments have no overload
        /// here.
        /// </summary>
        public static Func<CancellationToken, TParam1, TParam2, TParam3, TParam4, Task<TResult>> Create<TResult, TParam1, TParam2, TParam3, TParam4>(
            Func<CancellationToken, TParam1, TParam2, TParam3, TParam4, Task<TResult>> function,
            object owner,
            Func<TResult> defaultValue = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            return MethodCallCache.GetInstance(owner)
                .Create(function, memberName, sourceFilePath, sourceLineNumber, defaultValue);
        }
    }
}
