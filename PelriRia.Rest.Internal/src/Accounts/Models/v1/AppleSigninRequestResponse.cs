/*
 * The Apple sign-in result. After the body is deserialized, AuthenticateWithAppleSignin sets
 * IsNewUser and YsAuthToken from response headers, overwriting whatever the body put in them.
 */
namespace PelriRia.Rest.Internal.Accounts.Models.v1
{
    public class AppleSigninRequestResponse
    {
        public string UserName { get; set; }
        public int Id { get; set; }
        public string Email { get; set; }
        public string ImageUrl { get; set; }
        public string YsAuthToken { get; set; }
        public int ValidityInHours { get; set; }
        public bool IsNewUser { get; set; }
    }
}
