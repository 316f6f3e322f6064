/*
 * Three playback states: playing, paused or stopped.
 */
namespace PelriRia.Mobile.ViewModels
{
    public enum PlayingState
    {
        Playing,
        Paused,
        Stopped,
    }
}
