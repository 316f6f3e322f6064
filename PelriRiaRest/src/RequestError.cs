using System.Collections.Generic;
using Newtonsoft.Json;

namespace PelriRia.Rest
{
    /// <summary>
    /// The failure of a request's last call: HTTP status, messages and the body the server sent.
    /// </summary>
    public class RequestError
    {
        private readonly List<string> messages = new List<string>();

        public IEnumerable<string> Messages => messages;

        public int StatusCode { get; set; }

        public string Content { get; set; }

        public void AddMessage(string message)
        {
            messages.Add(message);
        }

        /// <summary>
        /// Reads the error body the server sent as T; default when there is none.
        /// </summary>
        public T ParseError<T>()
        {
            return string.IsNullOrWhiteSpace(Content) ? default(T) : JsonConvert.DeserializeObject<T>(Content);
        }
    }
}
