// Stand-in for FFImageLoading.Config.Configuration: the image loader's settings.
using System.Net.Http;

namespace FFImageLoading.Config
{
    public class Configuration
    {
        public HttpClient HttpClient { get; set; }
    }
}
