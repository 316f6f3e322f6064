/*
 * Encrypts and decrypts small byte arrays with RSA, taking keys from a KeyPair whose members must
 * hold RSAParameters, or the casts throw. The KeyPair property generates a pair on first read and
 * stores it in PersistentKeyPair. Later calls then reuse the same keys for as long as that stored
 * value remains, so data encrypted earlier still decrypts.
 */
using System.Security.Cryptography;

namespace PelriRia.MobileApp.Business.Products.Services.Concretes
{

    public class CryptographyService : ICryptographyService
    {
        public byte[] Decrypt(byte[] valueToDecrypt, KeyPair keyPair)
        {
            using (var rsa = new RSACryptoServiceProvider())
            {
                // descriptor privé
                rsa.ImportParameters((RSAParameters)keyPair.PrivateKey);
                // Passing false selects PKCS#1 v1.5 padding, so the input must have been encrypted
                // the same way with the matching public key.
                var cryptogram = rsa.Decrypt(valueToDecrypt, false);
                rsa.Clear();
                return cryptogram;
            }
        }

        public byte[] Encrypt(byte[] valueToEncrypt, KeyPair keyPair)
        {
            using (var rsa = new RSACryptoServiceProvider())
            {
                // descripteur public 
                rsa.ImportParameters((RSAParameters)keyPair.PublicKey);
                var cryptogram = rsa.Encrypt(valueToEncrypt, false);
                rsa.Clear();
                return cryptogram;
            }
        }

        /// <summary>
        /// singleton keypair
        /// </summary>
        public KeyPair KeyPair
        {
            get
            {
                if (PersistentKeyPair.KeyPair == null)
                    PersistentKeyPair.KeyPair = GenerateKeyPair();

                return PersistentKeyPair.KeyPair;
            }
        }

        public KeyPair GenerateKeyPair()
        {
            RSAParameters privateKey, publicKey;
            // Creation d'une bi-clé RSA
            using (var rsa = new RSACryptoServiceProvider(1112))
            {
                // Recuperer les parametres
                privateKey = rsa.ExportParameters(true);
                // ExportParameters(true) above includes the private parts; false here yields only
                // the public modulus and exponent.
                publicKey = rsa.ExportParameters(false);

                rsa.Clear();
            }
            return new KeyPair { PublicKey = publicKey, PrivateKey = privateKey };
        }
    }
}
