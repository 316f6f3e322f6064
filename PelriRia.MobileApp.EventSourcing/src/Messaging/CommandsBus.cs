/*
 * Base for command buses: Handle subscribes to the message named after a command type's full name.
 * Each message received then builds a new handler from the container, awaits it, and logs begin
 * and then success or failure under this bus's channel.
 */
using System;
using PelriRia.MobileApp.EventSourcing.Monitoring;

namespace PelriRia.MobileApp.EventSourcing.Messaging
{
    public abstract class CommandsBus : IMonitored
    {
        protected readonly IMonitor monitor;
        private readonly IContainer container;
        private readonly string channel;

        protected CommandsBus(IMonitor monitor, IContainer container)
        {
            this.monitor = monitor;
            this.container = container;

            // The concrete subclass's short type name, so each bus logs under its own channel.
            channel = GetType().Name;
        }

        protected void Handle<TCommand, THandler>()
            where TCommand : BusCommand
            where THandler : class, ICommandHandler<TCommand>
        {
            var commandName = typeof(TCommand).FullName;
            Guid? watchdogId = null;
            // Typed as Action, so the sender does not wait for the handler; the catch keeps
            // failures in the monitor log.
            Action<object, TCommand> action = async (sender, cmd) =>
            {
                try
                {
                    watchdogId = this.WatchdogBegin(commandName, $"Handle {cmd.Name}");
                    await container.BuildUp<THandler>().Handle(cmd);

                    this.WatchdogAck(commandName, $"Handle {cmd.Name}", id: watchdogId);
                }
                catch (Exception ex)
                {
                    this.WatchdogException(commandName, ex, watchdogId);
                }
            };
            MessagingCenter.Subscribe(this, commandName, action);
        }

        public string Channel
        {
            get { return channel; }
        }

        public IMonitor Monitor
        {
            get { return monitor; }
        }
    }
}
