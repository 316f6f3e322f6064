/*
 * Generates key pairs, encrypts or decrypts byte arrays with a given pair, and exposes the current
 * pair.
 */
namespace PelriRia.MobileApp.Business.Products.Services
{
public interface ICryptographyService
{
    KeyPair GenerateKeyPair();
    byte[] Encrypt(byte[] valueToEncrypt, KeyPair keyPair);
    byte[] Decrypt(byte[] valueToDecrypt, KeyPair keyPair);
    KeyPair KeyPair { get; }
}
}
