namespace PelriRia.MobileApp.Infrastructure.Graphics
{
    /// <summary>
    /// Converts between device-independent pixels and pixels; ConvertToPixels returns float while
    /// ConvertToDp returns double, so round trips need a cast.
    /// </summary>
    public interface IPelriRiaDisplay
    {
        float GetHeight();
        float GetWidth();

        /// <summary>
        /// Convert dp to dimension.
        /// </summary>
        /// <param name="dp">dp value</param>
        /// <returns>dimension</returns>
        float ConvertToPixels(int dp);

        /// <summary>
        /// Converts pixels to device-independent pixels.
        /// </summary>
        /// <returns>Device-independent pixels.</returns>
        /// <param name="pixels">Pixels.</param>
        double ConvertToDp(int pixels);
    }
}
