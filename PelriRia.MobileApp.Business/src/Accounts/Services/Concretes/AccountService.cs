/*
 * Signs users in or creates accounts through the mobile app REST requests, then turns the returned
 * account into a CurrentAccountModel stored on the account provider. The password, Facebook,
 * e-mail creation and Apple paths all end in RegisterAccount. The Apple path posts JSON itself
 * with its own HttpClient instead of going through a request object. Facebook sign-in and account
 * creation return field validation errors when the server reports failure, and report any
 * exception before rethrowing it. The tracking methods read CurrentAccount.Id, so a sign-in must
 * come before them.
 */
namespace PelriRia.MobileApp.Business.Accounts.Services.Concretes
{
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.Rest;
using PelriRia.Rest.Internal.Accounts;
using PelriRia.Rest.Internal.Accounts.Models.v1;
using PelriRia.Rest.Internal.Subscriptions;
using PelriRia.Rest.Internal.Subscriptions.Models.v1;
using PelriRia.Rest.MobileApp;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.Business.Shared;
using PelriRia.Rest.MobileApp.Models;
public class AccountService : IAccountService
{
    /// <summary>
    /// Shared state: RegisterAccount writes the current account here and the tracking methods read
    /// its Id.
    /// </summary>
    private readonly IAccountProvider accountProvider;
    private readonly IAccountUtilRequest utilRequest;
    private readonly IMobileAppRequest mobileAppRequest;
    private readonly IAccountSubscriptionTrackingRequest accountSubscriptionTrackingRequest;
    private readonly IAccountRegisterTrackingRequest accountRegisterTrackingRequest;
    private readonly IDevice device;
    private readonly IOsDetector osDetector;

    public AccountService(
        IAccountProvider accountProvider,
        IAccountUtilRequest utilRequest,
        IMobileAppRequest mobileAppRequest,
        IAccountSubscriptionTrackingRequest accountSubscriptionTrackingRequest,
        IAccountRegisterTrackingRequest accountRegisterTrackingRequest,
        IDevice device,
        IOsDetector osDetector)
    {
        this.accountProvider = accountProvider;
        this.utilRequest = utilRequest;
        this.mobileAppRequest = mobileAppRequest;
        this.accountSubscriptionTrackingRequest = accountSubscriptionTrackingRequest;
        this.accountRegisterTrackingRequest = accountRegisterTrackingRequest;
        this.device = device;
        this.osDetector = osDetector;
    }

    /// <summary>
    /// Hashes the UTF-8 bytes with MD5 and writes each of the 16 bytes as two lowercase hex digits,
    /// so the result is always 32 characters long.
    /// </summary>
    private static string ToMd5(string input)
    {
        MD5 md5 = MD5.Create();
        var data = md5.ComputeHash(Encoding.UTF8.GetBytes(input));
        var sb = new StringBuilder();
        foreach (var item in data)
            sb.Append(item.ToString("x2").ToLower());
        return sb.ToString();
    }

    /// <summary>
    /// Trims and lowercases the e-mail before hashing, because Gravatar keys avatars on the MD5 of
    /// the normalized address. s=150 asks for a 150-pixel image and d gives an escaped fallback
    /// picture. A null e-mail throws at Trim.
    /// </summary>
    private string GetGravatarUrl(string email)
    {
        var md5Hash = ToMd5(email.Trim().ToLowerInvariant());

        var defaultPicture = Uri.EscapeDataString("https://www.library.example/Content/img/default_glass_user.png");

        var url = "https://www.gravatar.com/avatar/" + md5Hash + "?s=150&d=" + defaultPicture;

        return url;
    }

    /// <summary>
    /// A false result with a 404 error, or with no error recorded, is returned as false. Any other
    /// failing status, for example 500, throws instead.
    /// </summary>
    public async Task<bool> ForgotPasswordAsync(string userNameOrEmail)
    {
        var isOk = await this.utilRequest.ForgotPasswordAsync(userNameOrEmail);
        if (!isOk && this.utilRequest.Error != null && this.utilRequest.Error.StatusCode != 404)
            throw new Exception("Error while trying to ask for reset password");
        return isOk;
    }

    /// <summary>
    /// A null account from the request means the sign-in failed: null is returned and the current
    /// account is left unchanged.
    /// </summary>
    public async Task<CurrentAccountModel> SignInAsync(string userName, string password)
    {
        var account = await this.mobileAppRequest.SignInAsync(userName, password);

        if (account == null)
        {
            return null;
        }

        RegisterAccount(account);

        return accountProvider.CurrentAccount;
    }

    /// <summary>
    /// Returns the server's validation errors on failure and an empty sequence on success, after
    /// registering the account. Exceptions are reported at Error level and then rethrown, so
    /// callers still see them.
    /// </summary>
    public async Task<IEnumerable<FieldValidationError>> SignInWithFacebookAsync(string accessToken, string countryCode, string code = null, bool createSubscription = true)
    {
        try
        {
            var result = await this.mobileAppRequest.SignInWithFacebookAsync(accessToken, countryCode, code, createSubscription);

            // Maps the server errors to business-layer FieldValidationError objects. ToList
            // materializes them before they are returned.
            if (!result.Success)
                return result.Errors.Select(e => new FieldValidationError
                {
                    FieldName = e.FieldName,
                    Message = e.Message,
                    MessageName = e.MessageName
                }).ToList();
            RegisterAccount(result.Account);
        }
        catch (Exception ex)
        {
            ErrorReportingUtility.Report(ex, null, LogLevel.Error);
            throw;
        }
        return Enumerable.Empty<FieldValidationError>();
    }

    /// <summary>
    /// Copies the server account field by field and adds a Gravatar URL built from Email. It then
    /// replaces the provider's current account, the state the tracking methods depend on.
    /// </summary>
    private void RegisterAccount(MobileAccountModel account)
    {
        var currentAccount = new CurrentAccountModel
        {
            UserName = account.UserName,
            Id = account.Id,
            Email = account.Email,
            ImageUrl = GetGravatarUrl(account.Email),
            Token = account.Token,
            TrackingId = account.TrackingId,
            IsSubscriber = account.IsSubscriber,
            Cobranding = account.Cobranding,
            AdditionnalRightExpiration = account.AdditionnalRightExpiration,
            AdditionnalRightRequired = account.AdditionnalRightRequired
        };

        accountProvider.CurrentAccount = currentAccount;
    }

    /// <summary>
    /// Builds the query string for account creation. A blank code with createSubscription true
    /// gives an empty string. Otherwise the string is "?", an optional escaped code, then the flag.
    /// Example: code "AB 1" with false gives "?code=AB%201&amp;createSubscription=False", and null
    /// with false gives "?createSubscription=False".
    /// </summary>
    public static string GetCreateAccountUrlParams(string code, bool createSubscription)
    {
        if (string.IsNullOrWhiteSpace(code) & createSubscription)
        {
            return string.Empty;
        }

        var builder = new StringBuilder("?");

        // This check uses IsNullOrEmpty, so a whitespace-only code is still appended when
        // createSubscription is false.
        if (!string.IsNullOrEmpty(code))
        {
            builder.AppendFormat("code={0}&", Uri.EscapeDataString(code));
        }

        builder.AppendFormat("createSubscription={0}", createSubscription);

        return builder.ToString();
    }

    /// <summary>
    /// Same contract as Facebook sign-in: validation errors on failure, an empty sequence after
    /// registering the account, and reported exceptions rethrown.
    /// </summary>
    public async Task<IEnumerable<FieldValidationError>> CreateAccountAndSignIn(string email, string countryCode, string code = null, bool createSubscription = true)
    {
        try
        {
            var result = await this.mobileAppRequest.CreateAccountAsync(email, countryCode, code, createSubscription);
            if (!result.Success)
                return result.Errors.Select(e => new FieldValidationError
                {
                    FieldName = e.FieldName,
                    Message = e.Message,
                    MessageName = e.MessageName
                }).ToList();
            RegisterAccount(result.Account);
        }
        catch (Exception ex)
        {
            ErrorReportingUtility.Report(ex, null, LogLevel.Error);
            throw;
        }
        return Enumerable.Empty<FieldValidationError>();
    }

    /// <summary>
    /// Needs a signed-in account, because CurrentAccount.Id is read without a null check. Any
    /// platform that is not Android is reported as "iOS".
    /// </summary>
    public async Task SetAccountRegisterTracking()
    {
        var input = new AccountRegisterTrackingInputModel
        {
            Source = "pelriria/mobile",
            Support = "MobileApp",
            DeviceType = device.DeviceType.ToString(),
            Os = osDetector.IsAndroid ? "Android" : "iOS",
        };
        await accountRegisterTrackingRequest.SetAccountRegisterTrackingAsync(accountProvider.CurrentAccount.Id, input);
    }

    /// <summary>
    /// productId is optional and is passed through as null when omitted.
    /// </summary>
    public async Task SetAccountSubscriptionTracking(int? productId = null)
    {
        var input = new AccountSubscriptionTrackingInputModel
        {
            Source = "pelriria/mobile",
            Support = "MobileApp",
            DeviceType = device.DeviceType.ToString(),
            Os = osDetector.IsAndroid ? "Android" : "iOS",
            ProductId = productId,
        };
        await accountSubscriptionTrackingRequest.PostAsync(accountProvider.CurrentAccount.Id, input);
    }

    /// <summary>
    /// PostAppleToken throws on a non-success status, so registration only runs when the server
    /// accepts the token. The empty-string default for subscriptionCode applies only to calls made
    /// on this class; calls through IAccountService use that interface's null default.
    /// </summary>
    public async Task<CurrentAccountModel> AuthenticateWithAppleSignin(string url, string countryCode, string tokenId, string languageCode = null, string userName = null,string email =null, bool createSubscription = true, string subscriptionCode="", string appleUserId=null)
    {
        MobileAccountModel userAccountModel = await PostAppleToken(url, countryCode, tokenId, userName,email, languageCode, createSubscription, subscriptionCode, appleUserId);
        RegisterAccount(userAccountModel);
        return accountProvider.CurrentAccount;
    }

    private async Task<MobileAccountModel> PostAppleToken(string url, string countryCode, string token, string userName, string email,string languageCode, bool createSubscription, string subscriptionCode, string appleUserId)
    {
        string resp = string.Empty;
        // Property names are serialized as written, including the lowercase countryCode, and the
        // Code field carries the subscription code.
        var body = JsonConvert.SerializeObject(new
        {
            AccessToken= token ,
            UserName= userName,
            Email=email,
            LanguageCode= languageCode,
            countryCode=countryCode,
            UserId=appleUserId,
            CreateSubscription= createSubscription,
            Code=subscriptionCode
        });
        var request = new HttpRequestMessage
        {
            Method = System.Net.Http.HttpMethod.Post,
            RequestUri = new Uri(url),
            Content = new StringContent(body, Encoding.UTF8, "application/json")
        };

        using (HttpClient httpClient = new HttpClient())
        {
            HttpResponseMessage result = await httpClient.SendAsync(request);
            // The body is read before the status check so that the exception message can include
            // the server's response text.
            resp = await result.Content.ReadAsStringAsync();

            if (!result.IsSuccessStatusCode)
            {
                throw new Exception(string.Format("Couldn't perform apple Auth, HTTPStatus Code: {0}\nWithMessage: {1}\n{2}", result.StatusCode, resp, result.ReasonPhrase));
            }
            var userAccountModel = JsonConvert.DeserializeObject<MobileAccountModel>(resp);
            return userAccountModel;
        }
    }
}
}
