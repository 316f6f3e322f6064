/*
 * Contract for a handler of commands of type T, awaited as a Task.
 */
using System.Threading.Tasks;

namespace PelriRia.MobileApp.EventSourcing.Messaging
{
    public interface ICommandHandler<T>
    {
        Task Handle(T command);
    }
}
