/*
 * Facebook profile data together with the access token. Id is a long, and Birthday, Hometown and
 * Location are plain strings.
 */
namespace PelriRia.Rest.Internal.Accounts.Models.v1 {
    public class FacebookUser {
        public string AccessToken { get; set; }
        public string Birthday { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string Gender { get; set; }
        public string Hometown { get; set; }
        public long Id { get; set; }
        public string LargePictureUrl { get; set; }
        public string LastName { get; set; }
        public string Link { get; set; }
        public string Location { get; set; }
    }
}
