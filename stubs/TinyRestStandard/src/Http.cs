// Replacement of TinyRestStandard's HTTP contracts (request, response, reply, logger), as EpubDotNet.Core uses them.
using System.Collections.Generic;
using System.IO;

namespace TinyRestStandard.Http
{
    public interface ILogger
    {
        void Log(string message);
    }

    public interface ITinyHttpRequest
    {
        IEnumerable<KeyValuePair<string, string>> QueryString { get; }

        Stream InputStream { get; }
    }

    public interface ITinyHttpResponse
    {
        string ContentType { set; }

        int StatusCode { set; }

        Stream OutputStream { get; }

        void AddHeader(string name, string value);
    }

    public interface ITinyHttpReply
    {
        void Send(ITinyHttpRequest request, ITinyHttpResponse response);
    }
}
