using System;
using System.IO;
using System.Threading.Tasks;
using PelriRia.MobileApp.EventSourcing;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.EventSourcing.Messaging.Services.Concretes;
using PelriRia.MobileApp.EventSourcing.Monitoring;
using PelriRia.MobileApp.EventSourcing.Persistence.Concretes;
using SQLite.Net.Platform.XamarinAndroid;
using Xunit;

namespace PelriRia.Tests.EventSourcing
{
    public class MessagingTests
    {
        private class Container : IContainer
        {
            public T BuildUp<T>() where T : class => Activator.CreateInstance<T>();
            public T Resolve<T>() where T : class => throw new NotSupportedException();
        }

        public class PingCommand : BusCommand
        {
            public string Text { get; set; }
        }

        public class PingHandler : ICommandHandler<PingCommand>
        {
            public static readonly TaskCompletionSource<string> Received = new TaskCompletionSource<string>();
            public Task Handle(PingCommand command)
            {
                Received.TrySetResult(command.Text);
                return Task.CompletedTask;
            }
        }

        private class PingBus : CommandsBus
        {
            public PingBus() : base(new DefaultMonitor(new SilentIWatchdogFactory()), new Container())
            {
                Handle<PingCommand, PingHandler>();
            }
        }

        public class BookOpened : Event
        {
            public int ProductId { get; set; }
        }

        public class BookOpenedHandler : IEventHandler<BookOpened>
        {
            public static readonly TaskCompletionSource<int> Received = new TaskCompletionSource<int>();
            public Task Handle(BookOpened @event)
            {
                Received.TrySetResult(@event.ProductId);
                return Task.CompletedTask;
            }
        }

        private class ReadingBus : EventsBus
        {
            public ReadingBus(EventsSqliteStorageFactory factory) : base(factory, new DefaultMonitor(new SilentIWatchdogFactory()), new Container())
            {
                Subscribe<BookOpened, BookOpenedHandler>();
            }
        }

        [Fact]
        public async Task SentCommandReachesItsHandlerThroughTheCommandsBus()
        {
            var bus = new PingBus();
            new MessageSender(null).Send(new PingCommand { Text = "hello" });

            Assert.Equal("hello", await PingHandler.Received.Task.WaitAsync(TimeSpan.FromSeconds(5)));
            GC.KeepAlive(bus);
        }

        [Fact]
        public async Task PublishedEventIsConsumedFromTheSqliteQueueAndCommitted()
        {
            var folder = Directory.CreateTempSubdirectory().FullName;
            var factory = new EventsSqliteStorageFactory(new SQLitePlatformAndroidN(), folder);
            var bus = new ReadingBus(factory);

            new MessageSender(factory).Publish(new BookOpened { ProductId = 42 });

            Assert.Equal(42, await BookOpenedHandler.Received.Task.WaitAsync(TimeSpan.FromSeconds(5)));
            var queue = factory.Build<BookOpened>();
            for (var i = 0; i < 50 && queue.GetQueueLength() > 0; i++)
                await Task.Delay(100);
            Assert.Equal(0, queue.GetQueueLength());
            Assert.True(File.Exists(Path.Combine(folder, typeof(BookOpened).FullName.Replace('.', '_').Replace('+', '_') + ".db")));
            GC.KeepAlive(bus);
        }
    }
}
