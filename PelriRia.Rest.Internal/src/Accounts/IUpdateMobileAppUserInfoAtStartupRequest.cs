/*
 * Mobile-app account calls: sending a Firebase token with optional country and language,
 * signalling logout, and sending a user email. Each returns a bool.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace PelriRia.Rest.Internal.Accounts
{
    public interface IUpdateMobileAppUserInfoAtStartupRequest : IPelriRiaRequest
    {
        Task<bool> UpdateUserInfo(string firebaseToken, string countryCode = "", string languageCode = "");
        Task<bool> UserLogedOut();
        Task<bool> SendUserEmail(string email, int userId);
    }
}
