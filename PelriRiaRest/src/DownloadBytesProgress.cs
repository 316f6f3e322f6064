/*
 * An immutable snapshot of a download's progress.
 */
namespace PelriRia.Rest
{
    /// <summary>
    /// Progress of a download: bytes received out of the total.
    /// </summary>
    public class DownloadBytesProgress
    {
        public DownloadBytesProgress(string fileName, long bytesReceived, long totalBytes)
        {
            FileName = fileName;
            BytesReceived = bytesReceived;
            TotalBytes = totalBytes;
        }

        public string FileName { get; }

        public long BytesReceived { get; }

        public long TotalBytes { get; }

        /// <summary>
        /// A fraction, not a percentage: 512 of 2048 bytes gives 0.25, and a zero or negative total
        /// gives 0.
        /// </summary>
        public float PercentComplete => TotalBytes > 0 ? (float)BytesReceived / TotalBytes : 0f;

        public bool IsFinished => BytesReceived == TotalBytes;
    }
}
