namespace PelriRia.MobileApp.Business.Services
{
using System;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Interface for Geolocator
/// </summary>
public interface IGeolocator
{
    /// <summary>
    /// Desired Accuracy in Meters
    /// </summary>
    double DesiredAccuracy { get; set; }

    /// <summary>
    /// Gets whether the geolocator is listening.
    /// </summary>
    /// <value>Whether the geolocator is listening.</value>
    bool IsListening { get; }

    /// <summary>
    /// Gets the supports heading.
    /// </summary>
    /// <value>The supports heading.</value>
    bool SupportsHeading { get; }

    /// <summary>
    /// Gets the is geolocation available.
    /// </summary>
    /// <value>The is geolocation available.</value>
    bool IsGeolocationAvailable { get; }

    /// <summary>
    /// Gets the is geolocation enabled.
    /// </summary>
    /// <value>The is geolocation enabled.</value>
    bool IsGeolocationEnabled { get; }

    /// <summary>
    /// Position error event handler
    /// </summary>
    event EventHandler<PositionErrorEventArgs> PositionError;

    /// <summary>
    /// Position changed event handler
    /// </summary>
    event EventHandler<PositionEventArgs> PositionChanged;

    /// <summary>
    /// Get the current device position
    /// </summary>
    /// <param name="timeout">Timeout in milliseconds, Timeout.Infinite is way to use</param>
    /// <returns>Position of device</returns>
    Task<Position> GetPositionAsync(int timeout);

    /// <summary>
    /// Get the current device position
    /// </summary>
    /// <param name="timeout">Timeout in milliseconds, Timeout.Infinite is way to use</param>
    /// <param name="includeHeading">if set to <c>true</c> uses GPS to get heading.</param>
    /// <returns>Position of device</returns>
    Task<Position> GetPositionAsync(int timeout, bool includeHeading);

    /// <summary>
    /// Get the current device position
    /// </summary>
    /// <param name="cancelToken">Cancellation token</param>
    /// <returns>Position of device</returns>
    Task<Position> GetPositionAsync(CancellationToken cancelToken);

    /// <summary>
    /// Gets the position async.
    /// </summary>
    /// <param name="cancelToken">The cancel token.</param>
    /// <param name="includeHeading">if set to <c>true</c> [include heading].</param>
    /// <returns></returns>
    Task<Position> GetPositionAsync(CancellationToken cancelToken, bool includeHeading);

    /// <summary>
    /// Get the current device position using all available information
    /// </summary>
    /// <param name="timeout">Timeout in milliseconds, Timeout.Infinite is way to use</param>
    /// <param name="cancelToken">Cancellation token</param>
    /// <returns>Position of device</returns>
    Task<Position> GetPositionAsync(int timeout, CancellationToken cancelToken);

    /// <summary>
    /// Gets the position async.
    /// </summary>
    /// <param name="timeout">The timeout.</param>
    /// <param name="cancelToken">The cancel token.</param>
    /// <param name="includeHeading">if set to <c>true</c> [include heading].</param>
    /// <returns></returns>
    Task<Position> GetPositionAsync(int timeout, CancellationToken cancelToken, bool includeHeading);

    /// <summary>
    /// Start listening to location changes
    /// </summary>
    /// <param name="minTime">Minimum interval in milliseconds</param>
    /// <param name="minDistance">Minimum distance in meters</param>
    void StartListening(uint minTime, double minDistance);

    /// <summary>
    /// Starts the listening.
    /// </summary>
    /// <param name="minTime">The minimum time.</param>
    /// <param name="minDistance">The minimum distance.</param>
    /// <param name="includeHeading">if set to <c>true</c> [include heading].</param>
    void StartListening(uint minTime, double minDistance, bool includeHeading);

    /// <summary>
    /// Stop listening to location changes
    /// </summary>
    void StopListening();
}
}
