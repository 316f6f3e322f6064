namespace PelriRia.Rest.Cryptography
{
    /// <summary>
    /// Computes the keyed hash used to sign each request.
    /// </summary>
    public interface IHMAC
    {
        byte[] ComputeHash(byte[] message, byte[] secretKey);
    }
}
