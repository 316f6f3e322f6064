/*
 * Two-value enumeration that selects between the stream strategy and the download strategy.
 */
namespace PelriRia.Mobile.ViewModels.AudioStrategies
{
    public enum StrategyTypeEnum
    {
        StreamStrategy,
        DownloadStrategy
    }
}
