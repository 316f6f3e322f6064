/*
 * Resolves storage locations: the app data folder, per-user book directories, the extract
 * directory, image paths by product or URL, and residual user ids.
 */
namespace PelriRia.MobileApp.Business.Services
{
using System.Collections.Generic;

public interface IStorageDirectories
{
    string AppDataFolder { get; }

    string GetBookInstallDirectory(int userId);
    string GetHomeImageStoragePath(string url);
    List<int> GetResidualUserIds();
    string GetExtractInstallDirectory();
    string GetProductImagePath(int productId);
    string GetImagePath(string url);
}
}
