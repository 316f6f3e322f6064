// Stand-in for FFImageLoading.ImageService: no part loads images through it, so its settings go unused.
using FFImageLoading.Config;

namespace FFImageLoading
{
    public class ImageService
    {
        public static ImageService Instance { get; } = new ImageService();

        public void Initialize(Configuration configuration)
        {
        }
    }
}
