/*
 * Declares zip archive operations that read one entry into a MemoryStream, list entry names, or
 * extract one entry or the whole archive to an output path. Every method takes an optional
 * password that defaults to an empty string.
 */
using System.Collections.Generic;
using System.IO;

namespace PelriRia.MobileApp.Business.Services
{
    public interface IZipUnpackService
    {
        MemoryStream GetCompressedFileContent(string zipFilePath, string path, string password = "");
        void Unpack(string zipFile, string outputPath, string password = "");
        IEnumerable<string> GetAllZipEntries(string zipFilePath, string password = "");
        MemoryStream GetZipEntryIntoMemoryStream(string zipFilePath, string zipEntry, string password = "");
        void UnpackZipEntry(string zipFile, string zipEntry, string outputPath, string password = "");
        void UnpackZipAllEntry(string zipFile, string outputPath, string password = "");
    }
}
