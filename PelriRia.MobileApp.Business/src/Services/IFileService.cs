/*
 * Abstracts platform file storage: creating, checking and deleting directories; reading, writing,
 * deleting and renaming files from bytes or streams; folder creation times; and the app data and
 * image cache locations. Two listing methods take a directory and a file type. One returns a
 * non-generic IEnumerable of names and the other a list of strings.
 */
namespace PelriRia.MobileApp.Business.Services
{
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public interface IFileService
{
    void CreateDirectory(string dataPath);

    bool DirectoryExists(string dataPath);

    void DeleteFile(string path);

    void DeleteDirectory(string path);

    bool FileExists(string fileName);

    void WriteAllBytes(string fileName, byte[] data);

    void WriteStream(string fileName, Stream stream);

    DateTime GetFolderCreationDateTime(string path);

    string GetDataPath();

    string GetImageCacheFolder();

    byte[] ReadAllBytes(string fileName);

    string GetDirectoryFromFilePath(string filePath);

    IEnumerable GetFilesNameInDirectory(string directory, string fileType);

    List<string> GetFilesInDirectory(string directory, string fileType);

    void RenameFile(string oldName, string newName);
}
}
