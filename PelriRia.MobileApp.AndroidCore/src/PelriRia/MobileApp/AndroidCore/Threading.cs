/*
 * Runs queued jobs on thread-pool tasks with a cap on how many run at once, using value-like
 * config and per-job info records. A job leaves the queue only while the running count is below
 * the configured maximum. runTask counts the job, starts it, and when it ends lowers the count and
 * calls itself to pull the next job, so each finished worker keeps draining the queue. Exceptions
 * from jobs and from the error handler go through report and do not escape. A shared default
 * config allows five workers.
 */
using System;
using System.Collections;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;

namespace PelriRia.MobileApp.AndroidCore
{
    public static partial class Threading
    {
        /// <summary>
        /// Returns the next job only when a worker slot and a job are both available. With
        /// maxWorkers 5 and workerCount 5 it returns None even if jobs wait, and an empty queue
        /// returns None at any count. The unit argument is not used.
        /// </summary>
        internal static FSharpOption<Action<WorkerInfo>> TryDequeueWorker(TasksQueue queue, Unit unit)
        {
            if (queue.workerCount < queue.config.maxWorkers && queue.jobQueue.Count > 0)
            {
                // The queue is non-generic, so its entries must be Action<WorkerInfo> for this
                // cast to succeed.
                return FSharpOption<Action<WorkerInfo>>.Some((Action<WorkerInfo>)queue.jobQueue.Dequeue());
            }
            return null;
        }

        /// <summary>
        /// Every read returns the same shared instance, built once with a limit of five workers.
        /// </summary>
        public static TasksQueueConfig Defaultconfig
        {
            get { return ImageCallbacks.SharedState.DefaultTasksQueueConfig; }
        }

        /// <summary>
        /// Both operators wrap the F# function in an Action and hand it to Schedule; they differ
        /// only in argument order.
        /// </summary>
        public static void op_PlusGreater(FSharpFunc<WorkerInfo, Unit> ff, TasksQueue tq)
        {
            tq.Schedule(new Action<WorkerInfo>(info => ff.Invoke(info)));
        }

        public static void op_LessPlus(TasksQueue tq, FSharpFunc<WorkerInfo, Unit> ff)
        {
            tq.Schedule(new Action<WorkerInfo>(info => ff.Invoke(info)));
        }

        [Serializable]
        public sealed class TasksQueueConfig : IEquatable<TasksQueueConfig>, IStructuralEquatable, IComparable<TasksQueueConfig>, IComparable, IStructuralComparable
        {
            internal int maxWorkers;

            public int MaxConcurrentWorkers
            {
                get { return maxWorkers; }
            }

            public TasksQueueConfig(int maxConcurrentWorkers)
            {
                maxWorkers = maxConcurrentWorkers;
            }

            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TasksQueueConfig, string>>(
                    new PrintfFormat<FSharpFunc<TasksQueueConfig, string>, Unit, string, string, TasksQueueConfig>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Orders by maxWorkers alone and places any instance after null, which keeps ordering
            /// consistent with Equals.
            /// </summary>
            public int CompareTo(TasksQueueConfig obj)
            {
                if (obj == null)
                {
                    return 1;
                }
                return maxWorkers.CompareTo(obj.maxWorkers);
            }

            public int CompareTo(object obj)
            {
                return CompareTo((TasksQueueConfig)obj);
            }

            /// <summary>
            /// The comparer is ignored; the structural overloads use the same field comparison as
            /// the typed ones.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                return CompareTo((TasksQueueConfig)obj);
            }

            /// <summary>
            /// Starts from a zero seed and mixes in maxWorkers with a fixed constant and shifts.
            /// For maxWorkers 5 the shifts of zero add nothing, so the result is -1640531527 + 5 =
            /// -1640531522.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                int hash = 0;
                hash = -1640531527 + (maxWorkers + ((hash << 6) + (hash >> 2)));
                return hash;
            }

            public override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                TasksQueueConfig other = obj as TasksQueueConfig;
                return other != null && maxWorkers == other.maxWorkers;
            }

            public bool Equals(TasksQueueConfig obj)
            {
                return obj != null && maxWorkers == obj.maxWorkers;
            }

            public override bool Equals(object obj)
            {
                TasksQueueConfig other = obj as TasksQueueConfig;
                return other != null && Equals(other);
            }
        }

        /// <summary>
        /// A snapshot handed to each job: the managed id of the thread running it and the queue
        /// length when it started.
        /// </summary>
        [Serializable]
        public sealed class WorkerInfo : IEquatable<WorkerInfo>, IStructuralEquatable, IComparable<WorkerInfo>, IComparable, IStructuralComparable
        {
            internal int threadId;
            internal int waitingJobs;

            public int ThreadId
            {
                get { return threadId; }
            }

            public int WaitingJobs
            {
                get { return waitingJobs; }
            }

            public WorkerInfo(int threadId, int waitingJobs)
            {
                this.threadId = threadId;
                this.waitingJobs = waitingJobs;
            }

            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<WorkerInfo, string>>(
                    new PrintfFormat<FSharpFunc<WorkerInfo, string>, Unit, string, string, WorkerInfo>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Orders by threadId first and uses waitingJobs only to break ties. For (3, 10)
            /// against (3, 2) the ids are equal, so comparing 10 with 2 gives a positive result.
            /// </summary>
            public int CompareTo(WorkerInfo obj)
            {
                if (obj == null)
                {
                    return 1;
                }
                int result = threadId.CompareTo(obj.threadId);
                if (result != 0)
                {
                    return result;
                }
                return waitingJobs.CompareTo(obj.waitingJobs);
            }

            public int CompareTo(object obj)
            {
                return CompareTo((WorkerInfo)obj);
            }

            public int CompareTo(object obj, IComparer comp)
            {
                return CompareTo((WorkerInfo)obj);
            }

            public int GetHashCode(IEqualityComparer comp)
            {
                int hash = 0;
                // waitingJobs is mixed in first and threadId second, so swapping the two values
                // changes the hash.
                hash = -1640531527 + (waitingJobs + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (threadId + ((hash << 6) + (hash >> 2)));
                return hash;
            }

            public override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                WorkerInfo other = obj as WorkerInfo;
                return other != null && threadId == other.threadId && waitingJobs == other.waitingJobs;
            }

            public bool Equals(WorkerInfo obj)
            {
                return obj != null && threadId == obj.threadId && waitingJobs == obj.waitingJobs;
            }

            public override bool Equals(object obj)
            {
                WorkerInfo other = obj as WorkerInfo;
                return other != null && Equals(other);
            }
        }

        [Serializable]
        public partial class TasksQueue
        {
            internal Action<Exception> onError;
            internal TasksQueueConfig config;
            internal Queue jobQueue;
            internal int workerCount;
            internal object locked;

            /// <summary>
            /// Forwards the exception to the optional handler and swallows anything the handler
            /// throws, so reporting cannot break a worker's continuation.
            /// </summary>
            internal void report(Exception e)
            {
                if (onError != null)
                {
                    try
                    {
                        onError.Invoke(e);
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            internal void runTask()
            {
                // dequeue yields None when no job may start, which ends this chain of workers.
                FSharpOption<Action<WorkerInfo>> next = dequeue();
                if (next == null)
                {
                    return;
                }
                // The count is raised before the task starts, so later dequeue checks already see
                // this worker's slot as taken.
                Action<WorkerInfo> job = next.Value;
                // increase count of workers
                Interlocked.Increment(ref workerCount);
                // run a task
                Task.Factory
                    .StartNew(() =>
                    {
                        try
                        {
                            // waitingJobs is read when the job starts, so it counts the jobs still
                            // queued at that moment.
                            job.Invoke(new WorkerInfo(Thread.CurrentThread.ManagedThreadId, jobQueue.Count));
                        }
                        catch (Exception e)
                        {
                            report(e);
                        }
                    })
                    .ContinueWith(t =>
                    {
                        // Any fault that reaches here is reported as well. The slot is freed in
                        // every case before the next job is pulled, so a failing job never leaks a
                        // worker count.
                        if (t.IsFaulted)
                        {
                            report(t.Exception);
                        }

                        // decrement workers count
                        Interlocked.Decrement(ref workerCount);

                        // blockless recursion to run next task
                        runTask();
                    });
            }
        }
    }
}

namespace ImageCallbacks
{
    /// <summary>
    /// Holds the default queue config, which the static constructor creates once.
    /// </summary>
    internal static class SharedState
    {
        internal static readonly PelriRia.MobileApp.AndroidCore.Threading.TasksQueueConfig DefaultTasksQueueConfig;
        internal static int pendingCount;

        static SharedState()
        {
            DefaultTasksQueueConfig = new PelriRia.MobileApp.AndroidCore.Threading.TasksQueueConfig(5);
        }
    }
}
