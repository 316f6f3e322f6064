/*
 * Declares a contract returning a container's full width and height and its safe insets.
 */
using Xamarin.Forms;

namespace RalvaLio.PlatformServices
{
    public interface IContainerViewBoundsService
    {
        (float width, float height) GetContainerFullSize();
        Thickness GetSafeInsets();
    }
}
