/*
 * Sends startup data, logout calls and the user's e-mail to the user API, each authorized by an
 * access token.
 */
namespace PelriRia.MobileApp.Business.Services
{
using System.Threading.Tasks;

public interface IUserAPIInitializerService
{
    Task SendInitData(string countryCode, string firebaseToken, string langugeCode, string accessToken);

    Task CallLogoutOnApi(string accessToken);

    Task SendUserEmail(string userEmail, int userId, string accessToken);
}
}
