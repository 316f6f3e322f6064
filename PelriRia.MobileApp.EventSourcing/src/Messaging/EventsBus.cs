/*
 * Runs one background consumer loop per event type. Subscribe registers a descriptor, builds the
 * handler from the container and starts a loop that dequeues from that type's storage, awaits the
 * handler, then commits or rolls back. A loop ends when its queue runs empty or when Stop clears
 * the descriptor's Running flag; Start, or a "Start_" message carrying the event type's full name,
 * starts a new loop. A generation counter per event type makes an older loop still in flight exit
 * once a newer one has begun. Descriptors, generations and Running flags are read and written
 * under one lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PelriRia.MobileApp.EventSourcing.Monitoring;
using PelriRia.MobileApp.EventSourcing.Persistence;

namespace PelriRia.MobileApp.EventSourcing.Messaging
{
    public abstract class EventsBus : IMonitored
    {
        /// <summary>
        /// Static, so every EventsBus instance and subclass shares this one lock; C# lock is
        /// reentrant, so nested locking through IsRunning and Stop on the same thread does not
        /// block.
        /// </summary>
        private static readonly object locker = new object();
        private readonly IEventsStorageFactory storageFactory;
        protected readonly IMonitor monitor;
        private readonly string channel;

        private TimeSpan consumptionRetryDelay;

        private readonly List<QueueDescriptor> handleActions;

        /// <summary>
        /// Counts loops started per event type; only the loop holding the latest number keeps
        /// running.
        /// </summary>
        private readonly Dictionary<Type, int> loopGenerations = new Dictionary<Type, int>();

        private readonly IContainer container;

        protected EventsBus(IEventsStorageFactory storageFactory, IMonitor monitor, IContainer container)
        {
            this.storageFactory = storageFactory;
            this.monitor = monitor;
            this.container = container;

            // Default wait before re-checking a consumption condition that returned false or
            // threw; settable through ConsumptionRetryDelay.
            consumptionRetryDelay = TimeSpan.FromSeconds(20);
            channel = GetType().Name;
            
            handleActions = new List<QueueDescriptor>();
        }

        /// <summary>
        /// Registers TEvent for consumption by THandler and starts consuming at once. The condition
        /// is checked before each dequeue and the delay is waited before each iteration; both live
        /// in the descriptor's Handle closure, so restarts reuse them.
        /// </summary>
        protected void Subscribe<TEvent, THandler>(
            Func<Task<bool>> consumptionCondition = null,
            TimeSpan? consumptionDelay = null
            )
            where TEvent : Event, new()
            where THandler : class, IEventHandler<TEvent>
        {
            var descriptor = new QueueDescriptor()
            {
                Handle = () =>
                {
                    var handler = container.BuildUp<THandler>();
                    HandleMessages(handler, consumptionCondition, consumptionDelay);
                },
                Running = false,
                Type = typeof (TEvent)
            };

            // Marked running before it is added, so a concurrent Start<TEvent> finds it running
            // and does not start a second loop.
            descriptor.Running = true;

            lock (locker)
            {
                handleActions.Add(descriptor);
            }

            // Each Handle call builds a new handler instance and a new loop; HandleMessages
            // returns without waiting for the loop.
            descriptor.Handle();
         
            // Producers can send this message after enqueueing to restart a loop that stopped on
            // an empty queue.
            var busEvent = $"Start_{typeof (TEvent).FullName}";
            Action<object, TEvent> action = (sender, cmd) => Start<TEvent>();

            MessagingCenter.Subscribe(this, busEvent, action);
        }
        
        /// <summary>
        /// Restarts the consumer loop for TEvent if it was subscribed and is not running; the start
        /// attempt is logged even when nothing is started.
        /// </summary>
        public void Start<TEvent>()
        {
            string queueName = typeof(TEvent).FullName;
            this.WatchdogNotify(queueName, "Starting queue");

            lock (locker)
            {
                var descriptor = handleActions.FirstOrDefault(d => d.Type == typeof(TEvent));

                // Unknown types are ignored and a running queue is left alone, so repeated Start
                // calls on a running queue do nothing.
                if (descriptor == null || descriptor.Running)
                    return;

                descriptor.Running = true;
                descriptor.Handle();
            }
        }

        public bool DoesHandle<TEvent>()
        {
            lock (locker)
            {
                return handleActions.Any(d => d.Type == typeof(TEvent));
            }
        }

        public bool IsRunning<TEvent>()
        {
            lock (locker)
            {
                var descriptor = handleActions.FirstOrDefault(d => d.Type == typeof(TEvent));

                if (descriptor == null)
                    return false;

                return descriptor.Running;
            }
        }

        /// <summary>
        /// Only clears the flag; the loop notices when it next returns to its condition, so an
        /// event already being handled still completes and commits.
        /// </summary>
        public void Stop<TEvent>()
        {
            lock (locker)
            {
                var descriptor = handleActions.FirstOrDefault(d => d.Type == typeof(TEvent));

                if (descriptor == null)
                    return;

                descriptor.Running = false;
            }
        }

        /// <summary>
        /// Takes a new generation number for TEvent, then runs the consumer loop on a started task
        /// and returns at once.
        /// </summary>
        private void HandleMessages<TEvent>(IEventHandler<TEvent> handler,
            Func<Task<bool>> consumptionCondition = null,
            TimeSpan? consumptionDelay = null) where TEvent : Event, new()
        {
            var storage = storageFactory.Build<TEvent>();
            var queueName = typeof(TEvent).FullName;
            int generation;
            lock (locker)
            {
                // TryGetValue leaves generation at 0 for a type not seen before, so the first loop
                // gets 1. Example: loop 1 sleeps in Task.Delay while Stop and Start run; the new
                // loop takes 2, and loop 1, waking with Running true again, sees 1 ≠ 2 and exits.
                loopGenerations.TryGetValue(typeof(TEvent), out generation);
                generation++;
                loopGenerations[typeof(TEvent)] = generation;
            }
            Task.Factory.StartNew(async () =>
            {
                while (IsCurrentLoop<TEvent>(generation))
                {
                    Guid? watchdogId = null;
                    Guid? eventMessageId = null;

                    // A null or zero delay means no pause between iterations.
                    if (consumptionDelay != null && consumptionDelay.Value != TimeSpan.Zero)
                    {
                        await Task.Delay(consumptionDelay.Value);
                    }

                    // When the condition says no or throws, nothing is dequeued; the loop waits
                    // ConsumptionRetryDelay, 20 seconds by default, and checks again.
                    if (!await CheckConsumptionCondition(consumptionCondition))
                    {
                        watchdogId = this.WatchdogBegin(queueName, $"Waiting consumption retry in: {ConsumptionRetryDelay}");
                        await Task.Delay(ConsumptionRetryDelay);

                        this.WatchdogAck(queueName, "Waited consumption", id: watchdogId);
                    }
                    else
                    {
                        try
                        {
                            TEvent @event = await storage.DequeueAsync();

                            // A null event means nothing to consume now: the loop stops its queue,
                            // but only while it is still current, so it cannot clear the flag of a
                            // newer loop.
                            if (@event == null)
                            {
                                lock (locker)
                                {
                                    if (IsCurrentLoop<TEvent>(generation))
                                        Stop<TEvent>();
                                }
                                break;
                            }

                            // Captured before handling so the catch block knows which message to
                            // roll back.
                            eventMessageId = @event.MessageId;
                            watchdogId = this.WatchdogBegin(queueName, $"Dequeuing event {@event.Name}");

                            await handler.Handle(@event);

                            // Reached only when the handler finished without throwing.
                            storage.Commit(@event.MessageId);

                            this.WatchdogAck(queueName, $"Commit {@event.Name}", id: watchdogId);
                        }
                        catch (Exception ex)
                        {
                            // A failure before an event was returned leaves the id null, so
                            // nothing is rolled back; the loop continues with its next iteration
                            // either way.
                            if (eventMessageId.HasValue)
                                storage.RollBack(eventMessageId.Value);

                            this.WatchdogException(queueName, ex, watchdogId);
                        }
                        finally
                        {
                            watchdogId = null;
                            eventMessageId = null;
                        }
                    }
                }
                this.WatchdogNotify(queueName, "bus queue stopped.");
            });
        }
                
        /// <summary>
        /// True only while TEvent's descriptor is running and this loop holds the latest
        /// generation; a type with no descriptor gives false.
        /// </summary>
        private bool IsCurrentLoop<TEvent>(int generation)
        {
            lock (locker)
            {
                return IsRunning<TEvent>() && loopGenerations[typeof(TEvent)] == generation;
            }
        }

        /// <summary>
        /// No condition counts as true; an exception from the condition counts as false, so it only
        /// delays consumption instead of ending the loop.
        /// </summary>
        private static async Task<bool> CheckConsumptionCondition(Func<Task<bool>> consumptionCondition)
        {
            try
            {
                return consumptionCondition == null || await consumptionCondition();
            }
            catch (Exception)
            {
                return false;
            }
        }

        public string Channel
        {
            get { return channel; }
        }

        public IMonitor Monitor
        {
            get { return monitor; }
        }

        public TimeSpan ConsumptionRetryDelay
        {
            get { return consumptionRetryDelay; }
            set { consumptionRetryDelay = value; }
        }
    }
}
