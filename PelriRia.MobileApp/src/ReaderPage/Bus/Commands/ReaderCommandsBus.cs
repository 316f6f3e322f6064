/*
 * Builds the reader's command bus: its constructor registers one handler type for each of the four
 * reader commands with the base bus, which also receives the monitor and container.
 */
using PelriRia.MobileApp.Business.Reader.Commands;
using PelriRia.MobileApp.EventSourcing;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.EventSourcing.Monitoring;

namespace PelriRia.MobileApp.ReaderPage.Bus.Commands
{
    public class ReaderCommandsBus : CommandsBus
    {
        public ReaderCommandsBus(IMonitor monitor, IContainer container) : base(monitor, container)
        {
            Handle<OpenBook, OpenBookHandler>();
            Handle<OpenExtract, OpenExtractHandler>();
            Handle<ReadLocalBook, ReadLocalBookHandler>();
            Handle<LaunchReader, LaunchReaderHandler>();

        }
    }
}
