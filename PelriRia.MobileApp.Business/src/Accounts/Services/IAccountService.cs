/*
 * Defines the account operations AccountService implements: sign-in by password, Facebook or
 * Apple, account creation, password reset, and register or subscription tracking. The methods that
 * return validation errors yield an empty sequence on success. The tracking calls depend on an
 * account set by an earlier sign-in.
 */
namespace PelriRia.MobileApp.Business.Accounts.Services
{
using System.Collections.Generic;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Shared;

public interface IAccountService
{
    Task<IEnumerable<FieldValidationError>> CreateAccountAndSignIn(string email, string contryCode, string code = null, bool createSubscription = true);
    Task<bool> ForgotPasswordAsync(string userNameOrEmail);
    Task<CurrentAccountModel> SignInAsync(string userName, string password);
    /// <summary>
    /// Here subscriptionCode defaults to null, while the concrete method declares an empty string,
    /// so the value sent depends on the static type the caller uses.
    /// </summary>
    Task<CurrentAccountModel> AuthenticateWithAppleSignin(string url, string countryCode, string tokenId, string languageCode = null, string userName = null, string email = null, bool createSubscription = true,string subscriptionCode=null, string appleUserId=null);
    Task<IEnumerable<FieldValidationError>> SignInWithFacebookAsync(string accessToken, string countryCode, string code = null, bool createSubscription = true);
    Task SetAccountRegisterTracking();
    Task SetAccountSubscriptionTracking(int? productId = null);
}
}
