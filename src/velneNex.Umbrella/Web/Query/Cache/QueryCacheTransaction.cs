/*
 * Keeps a stack of cache transactions per logical call context. Constructing a
 * QueryCacheTransaction pushes it, and disposing it pops the top, so Current is the innermost live
 * transaction or null. The stack is an immutable value, replaced as a whole in the
 * LogicalCallContext slot on each change, so earlier snapshots are never altered. Instances must
 * be disposed in reverse order of creation and in the same logical flow, because Dispose pops the
 * top entry without checking that it is this instance.
 */
using System;
using System.Diagnostics;
using System.Linq;
using velneNex.Umbrella.Collections;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Web.Query.Cache
{
    [DebuggerDisplay("CacheTransaction Policy:{Policy}, TTL:{TimeToLive}")]
    public class QueryCacheTransaction : IDisposable
    {
        public static QueryCacheTransaction Current
        {
            get
            {
                // A missing slot falls back to the shared Empty stack, so Current returns null
                // instead of throwing.
                var stack = CurrentStack;

                if (!stack.IsEmpty())
                {
                    return stack.Peek();
                }
                else
                {
                    return null;
                }
            }
        }

        public QueryCacheTransaction(CachePolicy policy, TimeSpan? timeToLive = default(TimeSpan?))
        {
            UpdateStack(s => s.Push(this));

            Policy = policy;
            TimeToLive = timeToLive;
        }

        public CachePolicy Policy { get; private set; }

        public TimeSpan? TimeToLive { get; private set; }

        public void Dispose()
        {
            try
            {
                // Removes whatever entry is on top; an InvalidOperationException from the pop is
                // logged and rethrown with the policy and TTL added for context.
                UpdateStack(s => s.Pop());
            }
            catch (InvalidOperationException e)
            {
                var message = "QueryCacheTransaction current thread stack is empty. " +
                  "This can be an indication that transaction instance is disposed from a thread different than the one on which is was instantiated. " +
                  "This can also mean that the LogicalCallContext is not initialized properly. " +
                  $"Policy:{Policy}, TimeToLive:{TimeToLive}";

                this.Log().Error(message, e);

                throw new InvalidOperationException(message, e);
            }
        }

        private static TransactionStack CurrentStack 
        {
            get { return LogicalCallContext.FindData<TransactionStack>(LogicalContextSlotName) ?? TransactionStack.Empty; }
        }

        private void UpdateStack(Func<TransactionStack, TransactionStack> updater)
        {
            // The updater receives the slot's current value, with a missing or foreign value
            // treated as Empty, and its result replaces the slot.
            LogicalCallContext.SetData(LogicalContextSlotName, t => updater(t as TransactionStack ?? TransactionStack.Empty));
        }

        /// <summary>
        /// Holds an immutable stack representation for being consistent in all scenarios of a logical thread, and avoiding memory leaks related
        /// to a Remove over a list.
        /// </summary>
        private class TransactionStack : ICallContextData
        {
            static TransactionStack()
            {
                Empty = new TransactionStack();
            }

            private TransactionStack()
            {
                _stack = ImmutableList<QueryCacheTransaction>.Empty;
            }

            private TransactionStack(ImmutableList<QueryCacheTransaction> stack)
            {
                _stack = stack;
            }

            /// <summary>
            /// The last element is the top of the stack: Push appends, Pop removes the last index,
            /// and Peek reads the last element.
            /// </summary>
            private readonly ImmutableList<QueryCacheTransaction> _stack;

            public bool IsEmpty()
            {
                return _stack.Data.Length == 0;
            }

            public TransactionStack Push(QueryCacheTransaction transaction)
            {
                return new TransactionStack(_stack.Add(transaction));
            }

            public TransactionStack Pop()
            {
                return new TransactionStack(_stack.RemoveAt(_stack.Data.Length - 1));
            }

            public QueryCacheTransaction Peek()
            {
                // Guards Peek so that an empty stack fails with a clear message; Current checks
                // IsEmpty first and never reaches this.
                if (_stack.Data.Length == 0)
                {
                    throw new InvalidOperationException("The stack is empty");
                }

                return _stack.Data.Last();
            }

            public static TransactionStack Empty
            {
                get;
                private set;
            }
        }

        public override string ToString()
        {
            // A five-minute TTL ends the text with (ttl=00:05:00); a null TTL ends it with
            // (ttl=infinite).
            return "{0} (ttl={1})".InvariantCultureFormat(Policy, TimeToLive.HasValue ? TimeToLive.Value : (object)"infinite");
        }

        /// <summary>
        /// Slot key in the logical call context; every read and write of the stack goes through it.
        /// </summary>
        private const string LogicalContextSlotName = "QueryCacheTransaction.Store";
    }
}
