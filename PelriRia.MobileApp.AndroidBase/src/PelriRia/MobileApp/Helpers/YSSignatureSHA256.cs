/*
 * Computes an HMAC-SHA256 tag of a message under a secret key to fulfil the IHMAC contract.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using StreamParameter = System.IO.Stream;
using PelriRia.Rest.Cryptography;

namespace PelriRia.MobileApp.Helpers
{
    public class YSSignatureSHA256 : IHMAC
    {
        public byte[] ComputeHash(byte[] message, byte[] secretKey)
        {
            // Each call builds its own keyed HMACSHA256, so no state is shared between calls.
            var alg = new HMACSHA256(secretKey);
            return alg.ComputeHash(message);
        }
    }
}
