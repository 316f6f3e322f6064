/*
 * The service address, plus a token that is read and replaced at run time.
 */
namespace PelriRia.Rest
{
    public interface IPelriRiaClient
    {
        string BaseUrl { get; }

        string GetToken();

        void SetToken(string token);
    }
}
