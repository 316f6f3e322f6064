/*
 * Platform contract returning the device language code and, asynchronously, a country and
 * localized pair.
 */
using System.Threading.Tasks;

namespace PelriRia.Mobile.ViewModels.PlatformSpecificServices
{
    public interface IUserInfoService
    {
        string GetDeviceLanguageCode();
        Task<(string country, string localized)> GetCountry();
    }
}
