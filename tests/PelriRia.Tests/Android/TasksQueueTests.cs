/*
 * Queues twelve jobs that each block on one shared gate. It checks that exactly five run together
 * and that the count stays at five over a pause. It then opens the gate and expects all twelve to
 * finish, so the jobs held back must still start afterwards.
 */
using System;
using System.Threading;
using Microsoft.FSharp.Core;
using PelriRia.MobileApp.AndroidCore;
using Xunit;

namespace PelriRia.Tests.Droid
{
    // PelriRia.MobileApp.AndroidCore's image worker queue, as ImagesLoader feeds it (Threading.op_PlusGreater).
    public class TasksQueueTests
    {
        [Fact]
        public void QueueRunsEveryJobButNeverMoreThanFiveAtOnce()
        {
            var queue = new Threading.TasksQueue(Threading.Defaultconfig, null);
            var running = 0;
            using var gate = new ManualResetEventSlim();
            using var finished = new CountdownEvent(12);
            for (var i = 0; i < 12; i++)
            {
                // FromConverter wraps the C# lambda as an F# function. Returning null gives F#'s
                // unit value.
                Threading.op_PlusGreater(FSharpFunc<Threading.WorkerInfo, Unit>.FromConverter(_ =>
                {
                    Interlocked.Increment(ref running);
                    gate.Wait();
                    Interlocked.Decrement(ref running);
                    finished.Signal();
                    return null;
                }), queue);
            }

            // The thread pool would start all twelve by now if the queue let it.
            Assert.True(SpinWait.SpinUntil(() => Volatile.Read(ref running) == 5, TimeSpan.FromSeconds(10)));
            // Without this pause, a queue that only starts extra jobs late would pass the first
            // check. After two seconds the count must still be exactly five.
            Thread.Sleep(2000);
            Assert.Equal(5, Volatile.Read(ref running));

            // Opening the gate lets the first five end and the seven queued jobs run straight
            // through. The countdown reaches zero after the twelfth Signal.
            gate.Set();
            Assert.True(finished.Wait(TimeSpan.FromSeconds(10)));
        }
    }
}
