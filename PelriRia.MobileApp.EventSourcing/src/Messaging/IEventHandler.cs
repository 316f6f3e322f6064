/*
 * Contract for a handler of events of type T, awaited as a Task.
 */
using System.Threading.Tasks;

namespace PelriRia.MobileApp.EventSourcing.Messaging
{
    public interface IEventHandler<T>
    {
        Task Handle(T @event);
    }
}
