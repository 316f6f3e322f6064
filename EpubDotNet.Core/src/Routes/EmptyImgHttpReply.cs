/*
 * Sends a PNG body from either raw bytes or a base64 string, flushes the stream and closes the
 * response.
 */
using System;
using TinyRestStandard.Http;
using TinyRestStandard.TinyRestStandard;

namespace EpubDotNet.Core.Routes
{
    //
    // HTTP reply for image (used only for an empty png)
    [Serializable]
    public class EmptyImgHttpReply : ITinyHttpReply
    {
        /// <summary>
        /// Base64 text; decoded only when no byte array was given.
        /// </summary>
        internal string data;

        //
        // Base64 image data
        public EmptyImgHttpReply(string data)
        {
            this.data = data;
        }

        private readonly byte[] _imageByte;

        public EmptyImgHttpReply(byte[] imageByte)
        {
            _imageByte = imageByte;
        }

        public void Send(ITinyHttpRequest httpRequest, ITinyHttpResponse httpResponse)
        {
            httpResponse.ContentType = "image/png";
            // The byte array is used when present. Otherwise the string is decoded on every Send,
            // and malformed base64 throws before anything is written.
            var buffer = _imageByte ?? Convert.FromBase64String(data);
            httpResponse.OutputStream.Write(buffer, 0, buffer.Length);
            httpResponse.OutputStream.Flush();
            TinyRestStandard.TinyRestStandard.TinyRestStandard.close(httpResponse, (ILogger)null);
        }
    }
}
