using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace PelriRia.MobileApp.AndroidCore
{
    public static partial class Threading
    {
        public partial class TasksQueue
        {
            /// <summary>
            /// With a null onError, job failures are dropped (see report).
            /// </summary>
            public TasksQueue(TasksQueueConfig config, Action<Exception> onError)
            {
                this.config = config;
                this.onError = onError;
                jobQueue = new Queue();
                locked = new object();
            }

            /// <summary>
            /// Queues the job, then starts it at once if a worker slot is free; otherwise a finishing
            /// worker starts it later.
            /// </summary>
            public void Schedule(Action<WorkerInfo> job)
            {
                lock (locked)
                {
                    jobQueue.Enqueue(job);
                }
                runTask();
            }

            /// <summary>
            /// The check and the dequeue run under the lock, so two finishing workers cannot take the
            /// same job or dequeue from an empty queue.
            /// </summary>
            internal FSharpOption<Action<WorkerInfo>> dequeue()
            {
                lock (locked)
                {
                    return TryDequeueWorker(this, null);
                }
            }
        }
    }
}
