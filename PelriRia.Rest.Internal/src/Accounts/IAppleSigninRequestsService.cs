/*
 * Implemented by AppleSigninRequests. Its single call sends an Apple token with profile and locale
 * data and returns an AppleSigninRequestResponse.
 */
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Accounts.Models.v1;

namespace PelriRia.Rest.Internal.Accounts
{
    public interface IAppleSigninRequestsService : IPelriRiaRequest
    {
        Task<AppleSigninRequestResponse> AuthenticateWithAppleSignin(string tokenId, string countryCode, string languageCode, string userName, string email, string appleUserId);
    }
}
