/*
 * Fluent extension methods for the scheduler builder, each setting one property and returning the
 * same builder. This lets calls chain inside the selector passed to the scheduler's constructor,
 * which reads the values only after Build.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella.Concurrency
{
    public static class TaskPriorityEventLoopSchedulerBetaExtensions
    {
        #region Fluent Builder

        public static TaskPriorityEventLoopSchedulerBeta.ISchedulerBuilder Name(this TaskPriorityEventLoopSchedulerBeta.ISchedulerBuilder builder, string name)
        {
            builder.NameProperty = name;

            return builder;
        }

        /// <summary>
        /// The constructor casts this to ushort and clamps it to 1..64, so 0 gives one runner and
        /// 100 gives 64.
        /// </summary>
        public static TaskPriorityEventLoopSchedulerBeta.ISchedulerBuilder DegreeOfParallelism(this TaskPriorityEventLoopSchedulerBeta.ISchedulerBuilder builder, int degreeOfParallelism)
        {
            builder.DegreeOfParallelismProperty = degreeOfParallelism;

            return builder;
        }

        /// <summary>
        /// Bit i enables runner i for WakeUp, and the map is ignored when there is only one runner.
        /// </summary>
        public static TaskPriorityEventLoopSchedulerBeta.ISchedulerBuilder InitialActiveThreadMap(this TaskPriorityEventLoopSchedulerBeta.ISchedulerBuilder builder, ulong threadMap)
        {
            builder.InitialActiveThreadsMap = threadMap;

            return builder;
        }

        public static TaskPriorityEventLoopSchedulerBeta.ISchedulerBuilder DisableFirstThreadOnStart(this TaskPriorityEventLoopSchedulerBeta.ISchedulerBuilder builder)
        {
            // This value has every bit set except the lowest, so runner 0 starts disabled while
            // all the others stay active.
            builder.InitialActiveThreadsMap = 18446744073709551614ul;

            return builder;
        }

        public static TaskPriorityEventLoopSchedulerBeta.ISchedulerBuilder AutoStart(this TaskPriorityEventLoopSchedulerBeta.ISchedulerBuilder builder, bool autoStart)
        {
            builder.AutoStartProperty = autoStart;

            return builder;
        }

        /// <summary>
        /// The factory must return an unstarted task, because the scheduler calls Start on it.
        /// </summary>
        public static TaskPriorityEventLoopSchedulerBeta.ISchedulerBuilder TaskFactory(this TaskPriorityEventLoopSchedulerBeta.ISchedulerBuilder builder, Func<CancellationToken, Action, Task> taskFactory)
        {
            builder.TaskFactoryProperty = taskFactory;

            return builder;
        }

        /// <summary>
        /// Build passes this value to a NotNull validation.
        /// </summary>
        public static TaskPriorityEventLoopSchedulerBeta.ISchedulerBuilder ErrorAction(this TaskPriorityEventLoopSchedulerBeta.ISchedulerBuilder builder, Action<Exception> errorAction)
        {
            builder.ErrorActionProperty = errorAction;

            return builder;
        }
        
        public static TaskPriorityEventLoopSchedulerBeta.ISchedulerBuilder RunnerYieldingEnabled(this TaskPriorityEventLoopSchedulerBeta.ISchedulerBuilder builder, bool enabled)
        {
            builder.RunnerYieldingEnabled = enabled;

            return builder;
        }
        #endregion
    }
}
