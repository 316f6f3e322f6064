using System.Threading.Tasks;

namespace PelriRia.Rest
{
    public interface IAccountUtilRequest : IPelriRiaRequest
    {
        /// <summary>
        /// Asks the service to send a password reset to the account; false when it did not
        /// (Error.StatusCode 404: no such account).
        /// </summary>
        Task<bool> ForgotPasswordAsync(string userNameOrEmail);
    }
}
