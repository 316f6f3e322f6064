/*
 * Keeps the task queue and the cache folder; cached file paths are names resolved inside that
 * folder.
 */
using System.IO;

namespace PelriRia.MobileApp.AndroidCore
{
  public partial class ImagesLoader
  {
    public ImagesLoader(Threading.TasksQueue tasksQueue, string cachePath) {
      this.tasksQueue = tasksQueue;
      this.cachePath = cachePath;
    }

    /// <summary>
    /// Path.Combine returns name itself when name is an absolute path.
    /// </summary>
    internal string cachedFilePath(string name) {
      return Path.Combine(cachePath, name);
    }
  }
}
