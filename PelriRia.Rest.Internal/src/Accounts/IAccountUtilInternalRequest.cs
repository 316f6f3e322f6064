/*
 * Account utilities: activity reporting by url and ip, three calls that share an account id and a
 * password hash string, and generation of a random user name from a length and an
 * AccountCharacters flag combination.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Accounts.Models.v1;
using PelriRia.Rest.Internal.Analytics.Models.v1;

namespace PelriRia.Rest.Internal.Accounts
{
	public interface IAccountUtilInternalRequest : IPelriRiaRequest
	{
		Task ReportActivity(string url, string ip);
		Task<bool> ChangePasswordWithHashAsync(int accountId, string hash, string password);
		Task<bool> CheckPasswordChangeHashAsync(int accountId, string hash);
		Task<string> GetForgotPasswordHashAsync(int accountId);
		Task<string> GenerateRandomUserNameAsync(int length, AccountCharacters characters);
	}
}
