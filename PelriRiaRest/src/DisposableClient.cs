using System;

namespace PelriRia.Rest
{
    /// <summary>
    /// A client lent from a PelriRiaClient's pool. Disposing it hands the client back to the pool
    /// (the HttpClient is not disposed), so a request still running on it completes.
    /// </summary>
    public class DisposableClient : IDisposable
    {
        private readonly Action<IJaltaRelHttpClient> release;
        private bool released;

        public DisposableClient(IJaltaRelHttpClient client, Action<IJaltaRelHttpClient> release)
        {
            Client = client;
            this.release = release;
        }

        public IJaltaRelHttpClient Client { get; }

        public void Dispose()
        {
            if (released)
                return;
            released = true;
            release?.Invoke(Client);
        }
    }
}
