/*
 * Callbacks for the menu opening and closing, for closing the book and for showing a message.
 */
namespace EpubDotNet.Core.Services
{
    public interface IUiInteraction
    {
        void OnMenuClosed();

        void OnMenuOpened();

        void CloseBook();

        void Notify(string message);
    }
}
