/*
 * Holds an RSA key pair as objects; CryptographyService casts each one to RSAParameters.
 */
namespace PelriRia.MobileApp.Business.Products.Services
{
    public class KeyPair
    {
        public object PrivateKey { get; set; }
        public object PublicKey { get; set; }
    }
}
