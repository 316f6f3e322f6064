/*
 * Contract exposing a single settable download-mode flag for a media player.
 */
namespace PelriRia.Mobile.ViewModels.Helpers
{
    public interface IVLCMediaPlayerSpecialProps
    {
        bool IsDownloadMode { get; set; }

    }
}
