/*
 * Copies a caller-supplied stream into the response under the given MIME type, then disposes the
 * stream and closes the response.
 */
using System;
using System.IO;
using TinyRestStandard.Http;
using TinyRestStandard.TinyRestServer;
using TinyRestStandard.TinyRestStandard;

namespace EpubDotNet.Core.Routes
{
    //
    // HTTP reply for given resource file
    [Serializable]
    public class StreamHttpReply : ITinyHttpReply
    {
        //
        // Stream from a file
        internal Stream stream;
        internal string mimeType;

        public StreamHttpReply(string mimeType, Stream stream)
        {
            this.mimeType = mimeType;
            this.stream = stream;
        }

        public void Send(ITinyHttpRequest httpRequest, ITinyHttpResponse httpResponse)
        {
            httpResponse.ContentType = mimeType;

            // Copies from the stream's current position to its end. The stream is disposed
            // afterwards, so an instance can be sent only once.
            stream.CopyTo(httpResponse.OutputStream);
            stream.Dispose();
            stream.Close();
            TinyRestStandard.TinyRestStandard.TinyRestStandard.close(httpResponse, (ILogger)null);
        }
    }
}
