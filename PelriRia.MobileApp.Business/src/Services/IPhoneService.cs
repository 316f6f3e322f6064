namespace PelriRia.MobileApp.Business.Services
{
public interface IPhoneService
{
    /// <summary>
    /// Gets the name of the Cellular Provider
    /// </summary>
    string CellularProvider { get; }

    /// <summary>
    /// Gets if Cellular Data is Enabled
    /// Returns NULL if not available
    /// </summary>
    bool? IsCellularDataEnabled { get; }

    /// <summary>
    /// Gets if Cellular Data Roaming is Enabled
    /// Returns NULL if not available
    /// </summary>
    bool? IsCellularDataRoamingEnabled { get; }

    /// <summary>
    /// Gets if is a network available.
    /// Returns NULL if not available
    /// </summary>
    /// <value>The is network available.</value>
    bool? IsNetworkAvailable { get; }

    /// <summary>
    /// Gets the Integrated Circuit Card Identifier (SIM Card Id)
    /// </summary>
    string ICC { get; }

    /// <summary>
    /// Gets the Mobile Country Code (first part of IMSI)
    /// </summary>
    string MCC { get; }

    /// <summary>
    /// Gets the Mobile Network Code (second part of IMSI)
    /// </summary>
    string MNC { get; }

    /// <summary>
    /// Gets if the device can send SMS.
    /// </summary>
    /// <value>The can send SMS.</value>
    bool CanSendSMS { get; }

    /// <summary>
    /// Places a call to the given number.
    /// </summary>
    void DialNumber(string number);

    /// <summary>
    /// Sends an SMS; CanSendSMS tells whether the device can.
    /// </summary>
    void SendSMS(string to, string body);
}
}
