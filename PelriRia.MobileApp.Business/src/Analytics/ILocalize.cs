namespace PelriRia.MobileApp.Business.Analytics
{
using System.Globalization;

public interface ILocalize
{
    /// <summary>
    /// Gets the current cultures info.
    /// </summary>
    /// <returns>The current cultures info.</returns>
    CultureInfo GetCurrentCultureInfo();

    /// <summary>
    /// Sets the locale for this app.
    /// </summary>
    /// <param name="ci">Needs to include the two-letter ISO 639-1 and a dash and the two-letter ISO 3166-1 region code that follows Language-Region (ie. en-US).</param>
    void SetLocale(CultureInfo ci);

    /// <summary>
    /// Clear and reset the cultures info to null.
    /// </summary>
    void Clear();
}
}
